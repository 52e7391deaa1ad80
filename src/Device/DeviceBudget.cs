namespace RalteLin.Device;

public static class DeviceBudget
{
    public const int MaxPlayingVideo = 3;
    public const int MinPeekIntervalSec = 30;

    public static int MaxLiveTiles(long physicalMemoryBytes)
    {
        // Dividing as a double keeps the fraction, so 7.5 GiB still meets the 7 threshold and
        // gives 4 tiles.
        var gb = physicalMemoryBytes / 1024.0 / 1024.0 / 1024.0;
        if (gb >= 60) return 20;
        if (gb >= 30) return 12;
        if (gb >= 15) return 7;
        if (gb >= 7) return 4;
        return 3;
    }

    /// <summary>
    /// The triple-dollar raw string interpolates only triple braces, so the JSON's own braces stay
    /// literal.
    /// </summary>
    public static string OptionsFragmentJson(long physicalMemoryBytes) =>
        $$$"""{"maxLiveTiles":{{{MaxLiveTiles(physicalMemoryBytes)}}},"previewBudget":{"maxPlayingVideo":{{{MaxPlayingVideo}}},"minPeekIntervalSec":{{{MinPeekIntervalSec}}}}}""";

    public static long PhysicalMemoryBytes()
    {
        try
        {
            var m = GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
            // A reading that isn't positive falls back to 8 GiB, which MaxLiveTiles maps to 4.
            return m > 0 ? m : 8L * 1024 * 1024 * 1024;
        }
        catch
        {
            return 8L * 1024 * 1024 * 1024;
        }
    }
}
