using System.Text.Json.Serialization;

namespace RalteLin.Channel;

/// <summary>
/// Command to change a surface's opacity.
/// </summary>
public sealed record SurfaceSetOpacityCommand(
    [property: JsonPropertyName("id")] string Id,
    [property: JsonPropertyName("opacity")] double Opacity);

/// <summary>
/// Command to change a surface's Z-order.
/// </summary>
public sealed record SurfaceSetZCommand(
    [property: JsonPropertyName("id")] string Id,
    [property: JsonPropertyName("z")] double Z);

/// <summary>
/// Command to change a surface's visibility.
/// </summary>
public sealed record SurfaceSetVisibleCommand(
    [property: JsonPropertyName("id")] string Id,
    [property: JsonPropertyName("visible")] bool Visible);
