/*
 * Tests PhoneLauncherRules and RestartBudget. PhoneLauncherRules decides pairing from a token list
 * kept as JSON text under the remote:tokens key of store.json. RestartBudget grants a limited
 * number of relaunches within a sliding time window.
 */
using RalteLin.Launching;

namespace RalteLin.Tests;

public class LaunchingTests
{
    [Fact]
    public void APhoneIsPairedWhileItsTokenIsStoredOnDisk()
    {
        var dir = Directory.CreateTempSubdirectory().FullName;
        try
        {
            var store = Path.Combine(dir, "store.json");
            Assert.False(PhoneLauncherRules.PairedOnDisk(dir, "abc"));
            // The token list is itself JSON text stored as a string value, hence the escaped
            // quotes.
            File.WriteAllText(store, """{"remote:tokens":"[{\"token\":\"abc\"},{\"token\":\"def\"}]"}""");
            Assert.True(PhoneLauncherRules.PairedOnDisk(dir, "abc"));
            Assert.False(PhoneLauncherRules.PairedOnDisk(dir, "zzz"));
            File.WriteAllText(store, """{"remote:tokens":"[{\"token\":\"def\"}]"}""");
            Assert.False(PhoneLauncherRules.PairedOnDisk(dir, "abc"));
            // A store file that does not parse reads as not paired rather than throwing.
            File.WriteAllText(store, "not json");
            Assert.False(PhoneLauncherRules.PairedOnDisk(dir, "def"));
        }
        finally { Directory.Delete(dir, true); }
    }

    /// <summary>
    /// Only an array element that is an object with a string token equal to the one given counts.
    /// Numbers, bare strings, a numeric token, an empty token, a lone object, truncated text, empty
    /// text and null all give false.
    /// </summary>
    [Theory]
    [InlineData("""[1,"abc",{"token":5},{"token":"abc"}]""", "abc", true)]
    [InlineData("""[{"token":"abc"}]""", "ab", false)]
    [InlineData("""[{"token":5}]""", "5", false)]
    [InlineData("""[{"token":""}]""", "", false)]
    [InlineData("""{"token":"abc"}""", "abc", false)]
    [InlineData("""[{"token":"abc"}""", "abc", false)]
    [InlineData("", "abc", false)]
    [InlineData(null, "abc", false)]
    public void OnlyAStringTokenInTheStoredListPairs(string? tokens, string token, bool expected) =>
        Assert.Equal(expected, PhoneLauncherRules.Paired(tokens, token));

    static readonly DateTime Zero = new(2026, 1, 1);

    [Fact]
    public void RelaunchesUntilTheBudgetIsSpent()
    {
        var budget = new RestartBudget();
        Assert.True(budget.TryTake(Zero));
        Assert.True(budget.TryTake(Zero.AddMinutes(10)));
        Assert.True(budget.TryTake(Zero.AddMinutes(20)));
        Assert.False(budget.TryTake(Zero.AddMinutes(30)));
        Assert.False(budget.TryTake(Zero.AddMinutes(59)));
        // An entry exactly a window old has expired.
        Assert.True(budget.TryTake(Zero.AddHours(1)));
        Assert.False(budget.TryTake(Zero.AddHours(1)));
    }

    /// <summary>
    /// A limit of zero refuses even the first take.
    /// </summary>
    [Fact]
    public void ABudgetOfZeroNeverRelaunches() =>
        Assert.False(new RestartBudget(0, TimeSpan.FromMinutes(5)).TryTake(Zero));
}
