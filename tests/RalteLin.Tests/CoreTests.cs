/*
 * Tests two rules. FirstPartyRole reads catalog JSON text for an account of none and decides
 * whether a suggestion list can be pre-resolved. DeviceBudget maps physical memory in bytes to a
 * live-tile limit and writes an options JSON fragment with that limit and its preview budget
 * constants.
 */
using System.Text.Json;
using RalteLin.Core;
using RalteLin.Device;

namespace RalteLin.Tests;

public class CoreTests
{
    [Fact]
    public void ACatalogWithNoAccountAndOneSuggestionIsPreresolvable()
    {
        const string catalog = """{"account":"none"}""";
        Assert.True(FirstPartyRole.NoAccount(catalog));
        Assert.True(FirstPartyRole.IsPreresolvable(new[] { "https://tv.example/watch" }, catalog));
    }

    /// <summary>
    /// Only a JSON object whose account is the string none counts, in any letter case, with other
    /// fields ignored. Null, blank, non-object, null-valued and truncated text all give false
    /// rather than throwing.
    /// </summary>
    [Theory]
    [InlineData("""{"account":"None"}""", true)]
    [InlineData("""{"account":"NONE","x":1}""", true)]
    [InlineData("""{"account":"required"}""", false)]
    [InlineData("""{"account":null}""", false)]
    [InlineData("""{}""", false)]
    [InlineData("""["account","none"]""", false)]
    [InlineData("\"none\"", false)]
    [InlineData("   ", false)]
    [InlineData("", false)]
    [InlineData(null, false)]
    [InlineData("{\"account\":\"none\"", false)]
    public void NoAccountNeedsAnObjectWhoseAccountIsNone(string? catalog, bool expected) =>
        Assert.Equal(expected, FirstPartyRole.NoAccount(catalog));

    /// <summary>
    /// Each case breaks exactly one condition: no suggestion, two suggestions, a whitespace-only
    /// suggestion, or an account other than none.
    /// </summary>
    [Theory]
    [InlineData(new string[0], """{"account":"none"}""", false)]
    [InlineData(new[] { "a", "b" }, """{"account":"none"}""", false)]
    [InlineData(new[] { " " }, """{"account":"none"}""", false)]
    [InlineData(new[] { "a" }, """{"account":"sign-in"}""", false)]
    public void PreresolutionNeedsExactlyOneNonBlankSuggestionAndNoAccount(string[] suggestions, string catalog, bool expected) =>
        Assert.Equal(expected, FirstPartyRole.IsPreresolvable(suggestions, catalog));

    /// <summary>
    /// One gibibyte, 2 to the 30th bytes, as a long so that multiples such as 16 GiB do not
    /// overflow int.
    /// </summary>
    const long GiB = 1L << 30;

    [Fact]
    public void TheOptionsFragmentCarriesTheBudgetForTheMemory()
    {
        Assert.True(DeviceBudget.PhysicalMemoryBytes() > 0);
        using var doc = JsonDocument.Parse(DeviceBudget.OptionsFragmentJson(16 * GiB));
        var root = doc.RootElement;
        // 16 GiB lies in the band the threshold cases map to 7 tiles.
        Assert.Equal(7, root.GetProperty("maxLiveTiles").GetInt32());
        Assert.Equal(DeviceBudget.MaxPlayingVideo, root.GetProperty("previewBudget").GetProperty("maxPlayingVideo").GetInt32());
        Assert.Equal(DeviceBudget.MinPeekIntervalSec, root.GetProperty("previewBudget").GetProperty("minPeekIntervalSec").GetInt32());
    }

    /// <summary>
    /// Each pair sits at or just under a band edge: 60 GiB and up give 20, 30 give 12, an edge
    /// between 14.9 and 15.8 gives 7, 7 gives 4, and below that gives 3. Fractions are cast to
    /// long, so 59.9 GiB is a whole byte count just under 60.
    /// </summary>
    [Theory]
    [InlineData(64.0, 20)]
    [InlineData(60.0, 20)]
    [InlineData(59.9, 12)]
    [InlineData(30.0, 12)]
    [InlineData(29.9, 7)]
    [InlineData(15.8, 7)]
    [InlineData(14.9, 4)]
    [InlineData(7.0, 4)]
    [InlineData(6.9, 3)]
    [InlineData(0.0, 3)]
    public void LiveTilesFollowTheMemoryThresholds(double gib, int tiles) =>
        Assert.Equal(tiles, DeviceBudget.MaxLiveTiles((long)(gib * GiB)));
}
