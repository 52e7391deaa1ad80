using System.Text.Json.Nodes;
using RalteLin.Storage;

namespace RalteLin.Launching;

/// <summary>
/// Pure rules of the phone-launcher's transport, kept as pure functions so a
/// headless test can reach them without the app.
///
/// The check re-reads the stored token list at request time, so a phone that
/// was just paired or revoked is seen at once.
/// </summary>
public static class PhoneLauncherRules
{
    public const string TokensKey = "remote:tokens";

    /// <summary>
    /// Is <c>token</c> in the remote:tokens ARRAY? Only a non-empty STRING
    /// <c>token</c> property per entry is accepted. A missing or empty token or
    /// list, or unparsable JSON, is not paired.
    /// </summary>
    public static bool Paired(string? tokensJson, string? token)
    {
        // An empty token is refused up front, so an empty stored token can never count as a match.
        if (token is not { Length: > 0 } || tokensJson is not { Length: > 0 }) return false;
        try
        {
            // A root that is not an array, such as an object, a string or JSON null, means not
            // paired.
            if (JsonNode.Parse(tokensJson) is not JsonArray a) return false;
            // Entries that are not objects, or whose token is a number or other non-string, are
            // skipped rather than failing the whole list.
            foreach (var n in a)
                if (n is JsonObject o
                    && o["token"] is JsonValue v
                    && v.TryGetValue<string>(out var s)
                    && s == token)
                    return true;
        }
        catch { }
        // Malformed JSON thrown by Parse is swallowed above and ends here as not paired.
        return false;
    }

    /// <summary>Reads the stored token list fresh from disk on every call and
    /// checks <c>token</c> against it.</summary>
    public static bool PairedOnDisk(string dataDir, string? token) =>
        token is { Length: > 0 } && Paired(StoreService.ReadKeyOnly(dataDir, TokensKey), token);
}
