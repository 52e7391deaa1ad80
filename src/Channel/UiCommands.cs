using System.Text.Json.Serialization;

namespace RalteLin.Channel;

/// <summary>§HA.V1: Clear the screen, optionally named tile only.</summary>
public sealed record UiScreenClearCommand([property: JsonPropertyName("tile")] string? Tile = null);

/// <summary>§HA.V1+: Set room mute state.</summary>
public sealed record UiRoomMuteCommand([property: JsonPropertyName("on")] bool On);

/// <summary>
/// §HA.V1+: Animate a single step of the room motor over DelayMs.
/// </summary>
public sealed record UiRoomStepCommand(
    [property: JsonPropertyName("on")] bool On,
    [property: JsonPropertyName("delayMs")] double DelayMs,
    [property: JsonPropertyName("who")] string Who);
