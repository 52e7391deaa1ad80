using System.Text.Json.Serialization;

namespace RalteLin.Channel;

/// <summary>Clear the screen, optionally named tile only.</summary>
public sealed record UiScreenClearCommand([property: JsonPropertyName("tile")] string? Tile = null);

/// <summary>Set room mute state.</summary>
public sealed record UiRoomMuteCommand([property: JsonPropertyName("on")] bool On);

/// <summary>
/// Animate a single step of the room motor over DelayMs.
/// </summary>
public sealed record UiRoomStepCommand(
    [property: JsonPropertyName("on")] bool On,
    [property: JsonPropertyName("delayMs")] double DelayMs,
    [property: JsonPropertyName("who")] string Who);
