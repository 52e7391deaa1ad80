namespace RalteLin;

using System.Text.Json;
using System.Text.Json.Nodes;

/// <summary>One row of the Seasons catalogue. <see cref="Group"/> is the mutual-exclusion
/// family; <see cref="IsSeason"/> marks rows that are seasons rather than holidays.</summary>
public sealed record SeasonEntry(string Id, string Name, string Group, bool IsSeason);

/// <summary>Persisted per-theme Seasons choices (survive restart).</summary>
public sealed class SeasonItem
{
    /// <summary><c>false</c> keeps the id out of every mechanism.</summary>
    public bool On = true;
    /// <summary>An <c>MM-DD</c> window start; with <see cref="To"/> it turns a recurring
    /// holiday into a standing season.</summary>
    public string? From;
    /// <summary>The window's last day.</summary>
    public string? To;
}

/// <summary>The Seasons settings as they come in and as they go back, so
/// JSON stays a concern of this type alone. Every unreadable body means "defaults", never a throw.</summary>
public sealed class SeasonsSettings
{
    public string Mode = "auto";
    /// <summary>The theme <see cref="Mode"/> <c>"one"</c> uses; cleared when it names no
    /// catalogue entry.</summary>
    public string One = "";
    /// <summary>Southern hemisphere. A resolved <see cref="Place"/> overrides it: a negative
    /// latitude sets it, any other clears it.</summary>
    public bool South;
    /// <summary>A free-text place, kept only when
    /// <see cref="SeasonsCalendar.PlaceLat"/> resolves it.</summary>
    public string Place = "";
    /// <summary>Per-theme choices; <see cref="Item"/> gives defaults when absent.</summary>
    public readonly Dictionary<string, SeasonItem> Items = new();

    public SeasonItem Item(string id) => Items.TryGetValue(id, out var i) ? i : new SeasonItem();

    public static SeasonsSettings Parse(string json)
    {
        var s = new SeasonsSettings();
        try
        {
            if (string.IsNullOrWhiteSpace(json) || JsonNode.Parse(json) is not JsonObject o) return s;
            var m = o["mode"]?.GetValue<string>();
            if (m is "auto" or "one" or "rotate") s.Mode = m;
            s.One = o["one"]?.GetValue<string>() ?? "";
            if (SeasonsCalendar.Entry(s.One) is null) s.One = "";
            // Old installs (before the hemisphere field) stay where they are; an explicit
            // toggle wins, and a typed place — the fuller statement — wins over that.
            s.South = o["south"]?.GetValue<bool>() ?? false;
            if (SeasonsCalendar.PlaceLat(o["place"]?.GetValue<string>()) is int l)
            {
                s.Place = o["place"]!.GetValue<string>();
                s.South = l < 0;
            }
            if (o["items"] is JsonObject items)
                foreach (var (sid, v) in items)
                    if (SeasonsCalendar.Entry(sid) is not null && v is JsonObject j)
                    {
                        var item = new SeasonItem { On = j["on"]?.GetValue<bool>() ?? true };
                        // A stored window is honoured only when both ends read as days —
                        // a half-typed or hand-mangled one is dropped.
                        var f = j["from"]?.GetValue<string>();
                        var t = j["to"]?.GetValue<string>();
                        if (SeasonsCalendar.MonthDay(f) is not null && SeasonsCalendar.MonthDay(t) is not null)
                        { item.From = f; item.To = t; }
                        s.Items[sid] = item;
                    }
        }
        catch { return new SeasonsSettings(); }
        return s;
    }

    public string ToJson()
    {
        var items = new JsonObject();
        foreach (var (id, i) in Items)
            if (!i.On || i.From is not null)
            { // Only items that differ from the defaults are written.
                var io = new JsonObject { ["on"] = i.On };
                if (i.From is not null && i.To is not null)
                { io["from"] = i.From; io["to"] = i.To; }
                items[id] = io;
            }
        return new JsonObject
            { ["mode"] = Mode, ["one"] = One, ["south"] = South, ["place"] = Place, ["items"] = items }
            .ToJsonString(new JsonSerializerOptions { WriteIndented = false });
    }
}

/// <summary>What the Seasons settings resolve to.</summary>
public sealed record SeasonsPlan(string Season, IReadOnlyList<string> Holidays)
{   // Sky defaults for a plan built from season and holidays alone.
    public string Sky { get; init; } = "dusk";
    public double SunAt { get; init; } = .5;
    public double Moon { get; init; } = .5;

    /// <summary>Season, holidays and sky joined into one comparable string.</summary>
    public string Signature => Season + "|" + string.Join(",", Holidays) + "|" + Sky;
}
