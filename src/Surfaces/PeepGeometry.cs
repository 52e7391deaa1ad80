using System;

namespace RalteLin.Surfaces;

/// <summary>
/// The picture-geometry definition — pure geometry, independently verifiable.
/// The previewer paints its layers through it, and the surface modules derive
/// their hold rects from it, so renderer and map cannot drift.
/// </summary>
public static class PeepGeometry
{
    public const double Left = 14;
    public const double Top = 12;
    public const double Gap = 8;
    public const double Edge = 8;
    public const double MinWindowW = 480;
    public const double MinWindowH = 270;

    /// <summary>Null when the window is too small to host a legible picture.</summary>
    public static (double X, double Y, double W, double H)? Picture(double windowW, double windowH, double symbolH)
    {
        // NaN and infinite sizes fail IsFinite, so they also give null.
        if (!double.IsFinite(windowW) || !double.IsFinite(windowH) || windowW < MinWindowW || windowH < MinWindowH)
            return null;
        if (!double.IsFinite(symbolH) || symbolH <= 0)
            symbolH = 32;
        // Width is 24% of the window, clamped to 240..420. A 1920x1080 window gives 460.8, so 420;
        // the height is then 420*1080/1920 = 236.25, so 236.
        double pw = Math.Round(Math.Max(240, Math.Min(420, windowW * 0.24)));
        double ph = Math.Round(pw * windowH / windowW);
        // Capping the height keeps the window's aspect, so the width can fall below 240. In a
        // 1000x1600 window the height would be 384, so it becomes 300 by 188.
        if (ph > 300) { ph = 300; pw = Math.Round(ph * windowW / windowH); }
        // With the default symbolH of 32, y is 52 and the picture starts at 60.
        double y = Math.Round(Top + symbolH + Gap);
        return (Left + Edge, y + Edge, pw, ph);
    }

    /// <summary>Picture px per window px — the map cuts its rects by it.</summary>
    public static double Scale(double pictureW, double windowW) => pictureW / Math.Max(1, windowW);

    /// <summary>The four rects around the picture — top, bottom, left, right —
    /// that a still's captured frame must cover.</summary>
    public static (double X, double Y, double W, double H)[]
        Around((double X, double Y, double W, double H) p, double windowW, double windowH) =>
        new (double X, double Y, double W, double H)[]
        {
            (0, 0, windowW, p.Y), (0, p.Y + p.H, windowW, Math.Max(0, windowH - p.Y - p.H)),
            (0, p.Y, p.X, p.H), (p.X + p.W, p.Y, Math.Max(0, windowW - p.X - p.W), p.H)
        };
}
