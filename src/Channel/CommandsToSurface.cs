/*
 * Immutable records that System.Text.Json serializes as commands, each keyed by an id string and
 * some adding a payload. The property attributes pin the lowercase JSON names, so renaming a C#
 * property leaves the wire format unchanged, while changing an attribute string changes it.
 */
using System.Text.Json.Serialization;

namespace RalteLin.Channel;

public sealed record SurfaceGoBackCommand([property: JsonPropertyName("id")] string Id);

public sealed record SurfaceNavigateCommand(
    [property: JsonPropertyName("id")] string Id,
    [property: JsonPropertyName("url")] string Url
);

/// <summary>
/// Css and Js both default to null, so a caller may pass either, both or neither.
/// </summary>
public sealed record SurfaceInjectCommand(
    [property: JsonPropertyName("id")] string Id,
    [property: JsonPropertyName("css")] string? Css = null,
    [property: JsonPropertyName("js")] string? Js = null
);

public sealed record SurfaceFreezeCommand([property: JsonPropertyName("id")] string Id);

/// <summary>
/// DurationMs is a double, so fractional milliseconds such as 250.5 pass through unrounded.
/// </summary>
public sealed record SurfaceRevealCommand(
    [property: JsonPropertyName("id")] string Id,
    [property: JsonPropertyName("durationMs")] double DurationMs
);

public sealed record SurfaceSuspendCommand([property: JsonPropertyName("id")] string Id);

public sealed record SurfaceResumeCommand([property: JsonPropertyName("id")] string Id);

public sealed record SurfaceSetPeekCommand(
    [property: JsonPropertyName("id")] string Id,
    [property: JsonPropertyName("peeking")] bool Peeking
);

public sealed record SurfaceSetLoadingCommand(
    [property: JsonPropertyName("id")] string Id,
    [property: JsonPropertyName("on")] bool On
);

/// <summary>
/// Source is required, while Look defaults to null.
/// </summary>
public sealed record SurfaceShowIntermissionCommand(
    [property: JsonPropertyName("id")] string Id,
    [property: JsonPropertyName("source")] string Source,
    [property: JsonPropertyName("look")] string? Look = null
);

public sealed record SurfaceHideIntermissionCommand([property: JsonPropertyName("id")] string Id);
