/*
 * Defines immutable records that System.Text.Json maps to and from channel command messages. Each
 * property is bound to a fixed camelCase JSON key by JsonPropertyName, so renaming a C# property
 * leaves the message format unchanged, while editing a key string changes it.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace RalteLin.Channel
{
    /// <summary>
    /// RequestId is a nullable double, so any JSON number is accepted, and a missing or null key
    /// yields null.
    /// </summary>
    public sealed record CommandEnvelope(
        [property: JsonPropertyName("op")] string Op,
        [property: JsonPropertyName("requestId")] double? RequestId = null);

    /// <summary>
    /// The last five parameters default to null, so messages may leave those keys out.
    /// </summary>
    public sealed record SurfaceCreateCommand(
        [property: JsonPropertyName("id")] string Id,
        [property: JsonPropertyName("profile")] string Profile,
        [property: JsonPropertyName("background")] string Background,
        [property: JsonPropertyName("zoom")] double Zoom,
        [property: JsonPropertyName("blocking")] bool Blocking,
        [property: JsonPropertyName("placeholder")] bool Placeholder,
        [property: JsonPropertyName("viewport")] string? Viewport = null,
        [property: JsonPropertyName("uaPlatform")] string? UaPlatform = null,
        [property: JsonPropertyName("launch")] string? Launch = null,
        [property: JsonPropertyName("label")] string? Label = null,
        [property: JsonPropertyName("kind")] string? Kind = null);

    public sealed record SurfaceDestroyCommand([property: JsonPropertyName("id")] string Id);

    /// <summary>
    /// Moves is kept as a raw JsonElement, so its contents stay unparsed here, and it is null when
    /// the key is absent.
    /// </summary>
    public sealed record ProfileMigrateCommand([property: JsonPropertyName("moves")] JsonElement? Moves = null);

    /// <summary>
    /// The keys inside the nested rect object are decided by ChannelRect's own mapping.
    /// </summary>
    public sealed record SurfaceSetRectCommand(
        [property: JsonPropertyName("id")] string Id,
        [property: JsonPropertyName("rect")] ChannelRect Rect);
}
