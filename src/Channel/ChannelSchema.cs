using System.Collections.Generic;

namespace RalteLin.Channel;

/// <summary>
/// The bridge method registry on the host side.
/// RequestLane maps each registered method to whether it runs on the
/// request lane that needs a visible window. M1 is the minimum method set.
/// </summary>
public static class ChannelSchema
{
    public static readonly Dictionary<string, bool> RequestLane = new()
    {
        // Lifecycle.
        ["surface.create"] = false, ["surface.destroy"] = false, ["profile.migrate"] = false,
        // Layout / visibility.
        ["surface.setRect"] = false, ["surface.setOpacity"] = false, ["surface.setZ"] = false,
        ["surface.setVisible"] = false, ["surface.goBack"] = true,
        // Content.
        ["surface.navigate"] = false, ["surface.inject"] = false,
        // Screenshot-cover lifecycle.
        ["surface.freeze"] = false, ["surface.reveal"] = false,
        // Power-state lifecycle.
        ["surface.suspend"] = false, ["surface.resume"] = false,
        // The frozen peek frame.
        ["surface.setPeek"] = false,
        // The loading veil.
        ["surface.setLoading"] = false,
        // The ad intermission.
        ["surface.showIntermission"] = false, ["surface.hideIntermission"] = false,
        ["surface.setIntermissionSkip"] = false,
        // Ad info.
        ["surface.setAdInfo"] = false,
        // Audio, playback and view state.
        ["surface.setMuted"] = false, ["surface.setPlayGate"] = false,
        ["surface.setViewport"] = false, ["surface.setNowPlaying"] = false, ["surface.setChrome"] = false,
        ["surface.setFocused"] = false, ["surface.setPageInput"] = false,
        // Input.
        ["surface.sendKey"] = false, ["surface.hover"] = false,
        ["surface.scrub"] = false, ["surface.typeText"] = false,
        // Page interaction.
        ["surface.evaluate"] = true, ["surface.veilImagery"] = true,
        // Audio capture.
        ["surface.captureAudio"] = false,
        // The native visualization surface.
        ["surface.createVisualization"] = false, ["surface.setVisualizationFeed"] = false,
        // Presence.
        ["surface.setPresence"] = false,
        // UI channel.
        ["ui.route"] = false, ["ui.tapResult"] = false, ["ui.videoPick"] = false,
        ["ui.screenClear"] = false, ["ui.roomMute"] = false, ["ui.listenRoutes"] = false,
        ["ui.roomStep"] = false, ["ui.sceneApplied"] = false, ["ui.listenShift"] = false,
        ["ui.fullScreen"] = false,
        ["ui.updateRestart"] = false,
        ["ui.breakWatch"] = false,
        // Display.
        ["display.setBrightness"] = false, ["display.setPower"] = false,
        // The native media bridge.
        ["media.launch"] = false, ["media.setSpeakers"] = false,
        ["media.listApps"] = true, ["media.appSkip"] = true,
        ["media.appType"] = true, ["media.appBack"] = true,
        ["media.serveAudio"] = false,
        // WebRTC.
        ["media.webrtcOffer"] = true, ["media.webrtcIce"] = false, ["media.webrtcClose"] = false,
        // Pairing.
        ["input.startPairing"] = false,
        ["input.listRemotes"] = true,
        // Updater.
        ["update.fetchManifest"] = true, ["update.apply"] = true, ["update.discard"] = true,
        // The native settings store.
        ["store.set"] = false, ["store.remove"] = false,
        // The custom alarm tone.
        ["alarm.setTone"] = false,
        // Network.
        ["net.submitCompatReport"] = false, ["net.applyBlockHosts"] = false, ["net.fetchStatic"] = true,
        ["net.fetchKeyed"] = true,
        // The page JS-error conduit.
        ["runtime.error"] = false,
        // Remote pairing.
        ["remote.paired"] = false,
        ["remote.pairing"] = false,
        ["remote.paired-count"] = false,
        // HTTP response relay.
        ["http.response"] = false,
    };

    /// <summary>
    /// The minimum method set.
    /// </summary>
    public static readonly HashSet<string> M1 = new()
    {
        // Lifecycle.
        "surface.create", "surface.destroy", "profile.migrate",
        // Layout.
        "surface.setRect", "surface.setOpacity", "surface.setZ",
        // Navigation + injection.
        "surface.navigate", "surface.inject",
        // Cover lifecycle.
        "surface.freeze", "surface.reveal",
        // Power state.
        "surface.suspend", "surface.resume",
        // Peek frame + loading bar.
        "surface.setPeek", "surface.setLoading",
        // Ad intermission.
        "surface.showIntermission", "surface.hideIntermission", "surface.setIntermissionSkip",
        // Ad info.
        "surface.setAdInfo",
        // Audio, playback and view state.
        "surface.setMuted", "surface.setPlayGate", "surface.setViewport",
        "surface.setNowPlaying", "surface.setChrome",
        // Input surface.
        "surface.sendKey", "surface.hover", "surface.scrub", "surface.typeText",
        // Page interaction.
        "surface.evaluate", "surface.veilImagery",
        // Native visualization surface.
        "surface.createVisualization", "surface.setVisualizationFeed",
        // Presence.
        "surface.setPresence",
        // UI channel.
        "ui.route", "ui.tapResult", "ui.videoPick", "ui.screenClear",
        "ui.roomMute", "ui.listenRoutes", "ui.roomStep", "ui.sceneApplied", "ui.listenShift",
        "ui.fullScreen", "ui.updateRestart", "ui.breakWatch",
        // Updater.
        "update.fetchManifest", "update.apply", "update.discard",
        // Native settings store.
        "store.set", "store.remove",
        // Network.
        "net.fetchStatic",
        "net.fetchKeyed",
        // The page JS-error conduit.
        "runtime.error",
        // Remote pairing.
        "remote.paired", "remote.pairing", "remote.paired-count",
        // HTTP response relay.
        "http.response",
    };
}
