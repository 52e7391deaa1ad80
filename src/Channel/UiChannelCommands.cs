using System.Text.Json.Serialization;

namespace RalteLin.Channel;

/// <summary>
/// <c>ui.sceneApplied</c> payload: phases run with this scene for audio enrichment.
/// </summary>
public sealed record UiSceneAppliedCommand(
    [property: JsonPropertyName("sceneId")] string SceneId,
    [property: JsonPropertyName("player")]  string? Player = null);

/// <summary>
/// <c>ui.listenShift</c> payload: shift per-character schedule deltas by ms.
/// </summary>
public sealed record UiListenShiftCommand(
    [property: JsonPropertyName("listener")] string Listener,
    [property: JsonPropertyName("ms")]       double Ms);

/// <summary>
/// <c>ui.fullScreen</c> payload: request (or release) OS-level fullscreen.
/// </summary>
public sealed record UiFullScreenCommand(
    [property: JsonPropertyName("on")] bool On);

/// <summary>
/// <c>ui.updateRestart</c> payload: apply staged update and restart the host.
/// </summary>
public sealed record UiUpdateRestartCommand(
    [property: JsonPropertyName("reason")] string? Reason = null);
