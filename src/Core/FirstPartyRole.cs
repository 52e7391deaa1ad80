using System;
using System.Text.Json;

namespace RalteLin.Core;

/// <summary>
/// The host-side catalog-role predicate (noAccount) and the preresolution rule.
/// </summary>
public static class FirstPartyRole
{
    /// <summary>Authored "account": "none" in the catalog = no account semantics.
    /// Unparseable/absent = false.</summary>
    public static bool NoAccount(string? catalogJson)
    {
        // Null or empty input skips parsing. Whitespace-only input still reaches Parse, throws,
        // and returns false from the catch.
        if (string.IsNullOrEmpty(catalogJson)) return false;
        try
        {
            using var doc = JsonDocument.Parse(catalogJson);
            // A non-object root makes TryGetProperty throw, which also yields false. Comparison
            // ignores case, so "None" counts.
            return doc.RootElement.TryGetProperty("account", out var account)
                && account.ValueKind == JsonValueKind.String
                && string.Equals(account.GetString(), "none", StringComparison.OrdinalIgnoreCase);
        }
        catch { return false; }
    }

    /// <summary>Preresolution rule: EXACTLY ONE non-blank suggestion, and a catalog
    /// with no account.</summary>
    public static bool IsPreresolvable(IReadOnlyList<string> suggestions, string? catalogJson)
        => suggestions is { Count: 1 } && !string.IsNullOrWhiteSpace(suggestions[0]) && NoAccount(catalogJson);
}
