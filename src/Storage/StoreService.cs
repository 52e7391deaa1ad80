using System.Text.Json.Nodes;

namespace RalteLin.Storage;

/// <summary>
/// The host's settings store, the one the store.set and store.remove ops write: store.json in the
/// data folder, a JSON object of string keys and string values.
/// </summary>
public static class StoreService
{
    /// <summary>Reads one key fresh from disk. A missing folder, file or key, or a file that does
    /// not parse, gives null.</summary>
    public static string? ReadKeyOnly(string dataDir, string key)
    {
        try
        {
            return JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, "store.json")))?[key]?.GetValue<string>();
        }
        catch { return null; }
    }
}
