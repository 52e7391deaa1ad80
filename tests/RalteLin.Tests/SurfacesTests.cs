/*
 * Checks that PeekState lets one id peek at a time and blocks replacing its still until its reveal
 * is noted, and that PeepGeometry places a picture, rejects bad windows and tiles the space around
 * it.
 */
using RalteLin.Surfaces;

namespace RalteLin.Tests;

public class SurfacesTests
{
    [Fact]
    public void OneStillIsPeekedAtATimeAndReplacedOnlyAfterItsReveal()
    {
        var peek = new PeekState();
        Assert.True(peek.Begin("a"));
        Assert.False(peek.Begin("b"));
        Assert.False(peek.MayReplaceStill("a"));
        Assert.True(peek.MayReplaceStill("b"));
        peek.NoteReveal("b");
        Assert.False(peek.MayReplaceStill("a"));
        peek.NoteReveal("a");
        Assert.True(peek.MayReplaceStill("a"));
        // Beginning the same id again succeeds while it still peeks, and clears its noted reveal.
        Assert.True(peek.Begin("a"));
        Assert.False(peek.MayReplaceStill("a"));
        // Ending an id that isn't peeking leaves the current peek in place.
        peek.End("b");
        Assert.True(peek.IsPeeking("a"));
        peek.End("a");
        Assert.Null(peek.Peeking);
        Assert.True(peek.Begin("b"));
    }

    /// <summary>
    /// Symbol heights of 32, zero or NaN all give y 60, while 50 gives 78.
    /// </summary>
    [Theory]
    [InlineData(1920, 1080, 32, 22, 60, 420, 236)]
    [InlineData(1000, 1600, 32, 22, 60, 188, 300)]
    [InlineData(1000, 562.5, 32, 22, 60, 240, 135)]
    [InlineData(1920, 1080, double.NaN, 22, 60, 420, 236)]
    [InlineData(1920, 1080, 0, 22, 60, 420, 236)]
    [InlineData(1920, 1080, 50, 22, 78, 420, 236)]
    public void ThePictureSitsUnderTheSymbolAtAQuarterOfTheWindow(
        double windowW, double windowH, double symbolH, double x, double y, double w, double h)
    {
        Assert.Equal((x, y, w, h), PeepGeometry.Picture(windowW, windowH, symbolH));
        Assert.Equal(w / windowW, PeepGeometry.Scale(w, windowW));
    }

    [Theory]
    [InlineData(479, 1080)]
    [InlineData(1920, 269)]
    [InlineData(double.NaN, 1080)]
    [InlineData(1920, double.PositiveInfinity)]
    public void ATooSmallOrUnreadableWindowHasNoPicture(double windowW, double windowH) =>
        Assert.Null(PeepGeometry.Picture(windowW, windowH, 32));

    [Fact]
    public void TheFourRectsAroundThePictureTileTheWindow()
    {
        var p = PeepGeometry.Picture(1920, 1080, 32)!.Value;
        // Top band, bottom band from 296 = 60 + 236, left strip, then right strip from 442 = 22 +
        // 420.
        Assert.Equal(
            new (double, double, double, double)[] { (0, 0, 1920, 60), (0, 296, 1920, 784), (0, 60, 22, 236), (442, 60, 1478, 236) },
            PeepGeometry.Around(p, 1920, 1080));
        // A picture overflowing the window gives a zero-height bottom band, not a negative one.
        Assert.Equal(0, PeepGeometry.Around((0, 0, 600, 400), 500, 300)[1].H);
        Assert.Equal(0.5, PeepGeometry.Scale(0.5, 0));
    }
}
