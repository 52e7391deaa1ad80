/*
 * Declares immutable positional records whose properties System.Text.Json reads and writes under
 * the lowercase or camel-case names given by their JsonPropertyName attributes, one record per
 * command shape.
 */
using System.Text.Json.Serialization;

namespace RalteLin.Channel;

public sealed record UiBreakWatchCommand(
    [property: JsonPropertyName("on")] bool On,
    [property: JsonPropertyName("mode")] string Mode);

public sealed record DisplaySetBrightnessCommand(
    [property: JsonPropertyName("value")] double Value);

public sealed record DisplaySetPowerCommand(
    [property: JsonPropertyName("state")] string State);

public sealed record MediaLaunchCommand(
    [property: JsonPropertyName("package")] string Package,
    [property: JsonPropertyName("deepLink")] string? DeepLink = null);

public sealed record MediaSetSpeakersCommand(
    [property: JsonPropertyName("mode")] string Mode);

/// <summary>
/// With no properties, this record serializes to an empty JSON object.
/// </summary>
public sealed record MediaListAppsCommand();

public sealed record MediaAppSkipCommand(
    [property: JsonPropertyName("package")] string Package,
    [property: JsonPropertyName("target")] string Target);

public sealed record MediaAppTypeCommand(
    [property: JsonPropertyName("package")] string Package,
    [property: JsonPropertyName("text")] string Text);
