using System.Text.Json.Serialization;

namespace RalteLin.Channel;

/// <summary>
/// The rect a surface.setRect or surface.setPresence payload carries, in window px.
/// </summary>
public sealed record ChannelRect(
    [property: JsonPropertyName("x")] double X,
    [property: JsonPropertyName("y")] double Y,
    [property: JsonPropertyName("w")] double W,
    [property: JsonPropertyName("h")] double H);
