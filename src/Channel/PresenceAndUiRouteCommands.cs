/*
 * Immutable positional records that System.Text.Json maps to and from the wire names in their
 * JsonPropertyName attributes, for surface presence changes and native UI routing messages. The
 * property: target puts each attribute on the generated property, so renaming a parameter keeps
 * the JSON shape.
 */
using System.Text.Json.Serialization;

namespace RalteLin.Channel;

// --- surface control ---

public sealed record SurfaceSetPresenceCommand(
    [property: JsonPropertyName("id")] string Id,
    [property: JsonPropertyName("presence")] string? Presence,
    [property: JsonPropertyName("rect")] ChannelRect? Rect,
    [property: JsonPropertyName("durationMs")] double DurationMs);

// --- native UI routing ---

public sealed record UiRouteCommand(
    [property: JsonPropertyName("route")] string Route,
    [property: JsonPropertyName("source")] string Source,
    [property: JsonPropertyName("id")] string? Id = null);

/// <summary>
/// Audio and Error default to null, so a tap result can be built from id, action and did alone.
/// </summary>
public sealed record UiTapResultCommand(
    [property: JsonPropertyName("id")] string Id,
    [property: JsonPropertyName("action")] string Action,
    [property: JsonPropertyName("did")] string Did,
    [property: JsonPropertyName("audio")] string? Audio = null,
    [property: JsonPropertyName("error")] string? Error = null);

/// <summary>
/// Poster is optional through its null default, while the other three values are required.
/// </summary>
public sealed record UiVideoPickCommand(
    [property: JsonPropertyName("title")] string Title,
    [property: JsonPropertyName("service")] string Service,
    [property: JsonPropertyName("window")] double Window,
    [property: JsonPropertyName("poster")] string? Poster = null);

/// <summary>
/// Json is a plain string, so its content is sent as an escaped JSON string value, not as a nested
/// object.
/// </summary>
public sealed record UiListenRoutesCommand(
    [property: JsonPropertyName("json")] string Json);
