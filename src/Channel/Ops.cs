/*
 * Defines the wire op names and, in a second static class, the content-surface event names, all as
 * public string constants with no logic. Op values take the form group.member, where the group is
 * the lowercased first word of the identifier and the member is the rest in camelCase, so
 * SurfaceSetRect gives "surface.setRect". Event values are kebab-case, so LoadFinished gives
 * "load-finished". Because of these formats, no value in Ops, SurfaceEvents or HostCalls equals a
 * value in either of the other two classes.
 */
namespace RalteLin.Channel;

/// <summary>Op name constants — the wire op strings.</summary>
public static class Ops
{
    /// <summary>
    /// The group before the dot is always lowercase and matches the identifier's first word, so
    /// SurfaceCreate, UiRoute and MediaLaunch give "surface.create", "ui.route" and "media.launch".
    /// </summary>
    public const string SurfaceCreate = "surface.create";
    public const string SurfaceDestroy = "surface.destroy";
    /// <summary>
    /// Unlike its neighbours, this value carries the profile group, not the surface group, even
    /// though it sits among the surface ops. Its text "profile.migrate" differs from the event name
    /// SurfaceEvents.ProfileMigrated, "profile-migrated", in both tense and separator.
    /// </summary>
    public const string ProfileMigrate = "profile.migrate";
    public const string SurfaceSetRect = "surface.setRect";
    public const string SurfaceSetOpacity = "surface.setOpacity";
    public const string SurfaceSetZ = "surface.setZ";
    public const string SurfaceSetVisible = "surface.setVisible";
    public const string SurfaceGoBack = "surface.goBack";
    public const string SurfaceNavigate = "surface.navigate";
    public const string SurfaceInject = "surface.inject";
    public const string SurfaceFreeze = "surface.freeze";
    public const string SurfaceReveal = "surface.reveal";
    public const string SurfaceSuspend = "surface.suspend";
    public const string SurfaceResume = "surface.resume";
    public const string SurfaceSetPeek = "surface.setPeek";
    public const string SurfaceSetLoading = "surface.setLoading";
    public const string SurfaceShowIntermission = "surface.showIntermission";
    public const string SurfaceHideIntermission = "surface.hideIntermission";
    public const string SurfaceSetIntermissionSkip = "surface.setIntermissionSkip";
    public const string SurfaceSetAdInfo = "surface.setAdInfo";
    public const string SurfaceSetMuted = "surface.setMuted";
    public const string SurfaceSetPlayGate = "surface.setPlayGate";
    public const string SurfaceSetViewport = "surface.setViewport";
    public const string SurfaceSetNowPlaying = "surface.setNowPlaying";
    public const string SurfaceSetChrome = "surface.setChrome";
    public const string SurfaceSetFocused = "surface.setFocused";
    public const string SurfaceSetPageInput = "surface.setPageInput";
    public const string SurfaceSendKey = "surface.sendKey";
    public const string SurfaceHover = "surface.hover";
    public const string SurfaceScrub = "surface.scrub";
    public const string SurfaceTypeText = "surface.typeText";
    public const string SurfaceEvaluate = "surface.evaluate";
    public const string SurfaceVeilImagery = "surface.veilImagery";
    public const string SurfaceCaptureAudio = "surface.captureAudio";
    public const string SurfaceCreateVisualization = "surface.createVisualization";
    public const string SurfaceSetVisualizationFeed = "surface.setVisualizationFeed";
    public const string SurfaceSetPresence = "surface.setPresence";
    /// <summary>
    /// This is the dotted op "ui.route". HostCalls also declares UiRoute with the different value
    /// "uiRoute", so an unqualified reference is ambiguous when both classes are imported with
    /// using static.
    /// </summary>
    public const string UiRoute = "ui.route";
    public const string UiTapResult = "ui.tapResult";
    public const string UiVideoPick = "ui.videoPick";
    public const string UiScreenClear = "ui.screenClear";
    public const string UiRoomMute = "ui.roomMute";
    public const string UiListenRoutes = "ui.listenRoutes";
    public const string UiRoomStep = "ui.roomStep";
    public const string UiSceneApplied = "ui.sceneApplied";
    public const string UiListenShift = "ui.listenShift";
    public const string UiFullScreen = "ui.fullScreen";
    public const string UiUpdateRestart = "ui.updateRestart";
    public const string UiBreakWatch = "ui.breakWatch";
    public const string DisplaySetBrightness = "display.setBrightness";
    public const string DisplaySetPower = "display.setPower";
    public const string MediaLaunch = "media.launch";
    public const string MediaSetSpeakers = "media.setSpeakers";
    public const string MediaListApps = "media.listApps";
    public const string MediaAppSkip = "media.appSkip";
    public const string MediaAppType = "media.appType";
    public const string MediaAppBack = "media.appBack";
    public const string MediaServeAudio = "media.serveAudio";
    public const string MediaWebrtcOffer = "media.webrtcOffer";
    public const string MediaWebrtcIce = "media.webrtcIce";
    public const string MediaWebrtcClose = "media.webrtcClose";
    public const string InputStartPairing = "input.startPairing";
    public const string InputListRemotes = "input.listRemotes";
    public const string UpdateFetchManifest = "update.fetchManifest";
    public const string UpdateApply = "update.apply";
    public const string UpdateDiscard = "update.discard";
    public const string StoreSet = "store.set";
    public const string StoreRemove = "store.remove";
    public const string AlarmSetTone = "alarm.setTone";
    public const string NetSubmitCompatReport = "net.submitCompatReport";
    public const string NetApplyBlockHosts = "net.applyBlockHosts";
    public const string NetFetchStatic = "net.fetchStatic";
    public const string NetFetchKeyed = "net.fetchKeyed";
    public const string RuntimeError = "runtime.error";
    public const string RemotePaired = "remote.paired";
    public const string RemotePairing = "remote.pairing";
    /// <summary>
    /// This is the only op whose member is hyphenated and not camelCase: "remote.paired-count", not
    /// "remote.pairedCount". Text built from the camelCase pattern would not match it.
    /// </summary>
    public const string RemotePairedCount = "remote.paired-count";
    /// <summary>
    /// The op "http.response" is distinct from HostCalls.Http, which is "http" with no dot.
    /// </summary>
    public const string HttpResponse = "http.response";
}

/// <summary>Content-surface event names (surface.* ops).</summary>
public static class SurfaceEvents
{
    /// <summary>
    /// Event values are all lowercase with hyphens between words, so AppSkipAvailable gives
    /// "app-skip-available". A single-word name such as Playback or Buffering is just the
    /// lowercased word.
    /// </summary>
    public const string LoadFinished = "load-finished";
    public const string FirstPaint = "first-paint";
    public const string AdapterReady = "adapter-ready";
    public const string Playback = "playback";
    public const string Interaction = "interaction";
    public const string Navigated = "navigated";
    public const string FocusResult = "focus-result";
    public const string AdBreak = "ad-break";
    public const string SkipAvailable = "skip-available";
    public const string AdInfo = "ad-info";
    public const string AdHold = "ad-hold";
    public const string ListenerLost = "listener-lost";
    public const string WindowFullscreen = "window-fullscreen";
    public const string AppAdBreak = "app-ad-break";
    public const string AppSkipAvailable = "app-skip-available";
    public const string AppForeground = "app-foreground";
    public const string IntermissionSkip = "intermission-skip";
    public const string GpuReset = "gpu-reset";
    public const string RendererFailed = "renderer-failed";
    public const string MediaPosition = "media-position";
    public const string NowPlaying = "now-playing";
    public const string Session = "session";
    public const string FullscreenElement = "fullscreen-element";
    public const string Popup = "popup";
    public const string MusicResult = "music-result";
    /// <summary>
    /// This event, "profile-migrated", and the op Ops.ProfileMigrate, "profile.migrate", are
    /// separate strings in separate classes. Matching one will never match the other.
    /// </summary>
    public const string ProfileMigrated = "profile-migrated";
    public const string Buffering = "buffering";
}
