using System.Text.Json.Serialization;

namespace RalteLin.Channel;

/// <summary>
/// UI → bridge process: toggle private-message mute.
/// </summary>
public sealed record UiPrivateMuteCommand(
    [property: JsonPropertyName("on")] bool On);
