/*
 * Collects the host call names as public string constants in one static class, with no logic or
 * state. Each value is its identifier with only the first letter lowercased, so SetHeroSize gives
 * "setHeroSize" and ModelFacetPickerJs gives "modelFacetPickerJs". C# copies const values into
 * every assembly that reads them at compile time, so changing a value also means rebuilding those
 * assemblies, or they keep matching the old text.
 */
namespace RalteLin.Channel;

/// <summary>The one registry of host call names.</summary>
public static class HostCalls
{
    /// <summary>
    /// Any comparison made with == or a C# switch on strings is ordinal and case-sensitive, so the
    /// lowercase first letter is part of the name: "Init" does not equal Init, which is "init".
    /// </summary>
    public const string Init = "init";
    public const string Resize = "resize";
    public const string Event = "event";
    public const string Input = "input";
    public const string PromoteHero = "promoteHero";
    public const string SetHeroSize = "setHeroSize";
    public const string RefreshTile = "refreshTile";
    /// <summary>
    /// Http is the bare word "http", while Ops.HttpResponse is "http.response", so the two do not
    /// collide. No value in this class contains a dot, so none can equal an Ops value.
    /// </summary>
    public const string Http = "http";
    public const string MintPairing = "mintPairing";
    public const string RemoteDevices = "remoteDevices";
    public const string RemoteForget = "remoteForget";
    public const string SwitchTo = "switchTo";
    public const string Resolve = "resolve";
    public const string AddCatalogTile = "addCatalogTile";
    public const string RemoveTile = "removeTile";
    public const string ToggleFullscreen = "toggleFullscreen";
    public const string PosterPlan = "posterPlan";
    public const string MarkPlan = "markPlan";
    public const string RedeemStreamTicket = "redeemStreamTicket";
    public const string HouseListen = "houseListen";
    public const string RoomStep = "roomStep";
    public const string ListenStreams = "listenStreams";
    public const string State = "state";
    public const string SetTileMode = "setTileMode";
    public const string Rects = "rects";
    public const string UpdateTile = "updateTile";
    public const string SetLayout = "setLayout";
    public const string AddCustomTile = "addCustomTile";
    public const string ReplaceWithCatalogTile = "replaceWithCatalogTile";
    public const string ReplaceWithCustomTile = "replaceWithCustomTile";
    public const string SaveShortcut = "saveShortcut";
    public const string RemoveShortcut = "removeShortcut";
    public const string ApplyShortcut = "applyShortcut";
    public const string StartFraming = "startFraming";
    public const string FinishFraming = "finishFraming";
    public const string TileCommand = "tileCommand";
    public const string TapItem = "tapItem";
    public const string SaveMasterLayout = "saveMasterLayout";
    public const string RemoveMasterLayout = "removeMasterLayout";
    public const string ApplyMasterLayout = "applyMasterLayout";
    public const string PreviewLayout = "previewLayout";
    public const string SlotPurposes = "slotPurposes";
    public const string PopupDecision = "popupDecision";
    public const string SaveScene = "saveScene";
    public const string RemoveScene = "removeScene";
    public const string ApplyScene = "applyScene";
    public const string SimilarLayouts = "similarLayouts";
    public const string ModelState = "modelState";
    public const string ModelSaveApp = "modelSaveApp";
    public const string ModelSaveFacet = "modelSaveFacet";
    public const string ModelRemoveFacet = "modelRemoveFacet";
    public const string ModelSaveLayout = "modelSaveLayout";
    public const string ModelLayoutDuplicates = "modelLayoutDuplicates";
    public const string ModelArchiveLayout = "modelArchiveLayout";
    public const string ModelSaveScene = "modelSaveScene";
    public const string ModelRemoveScene = "modelRemoveScene";
    public const string ModelApplyScene = "modelApplyScene";
    public const string PlayerSetupServices = "playerSetupServices";
    public const string PlayerSetup = "playerSetup";
    public const string PlayerRemove = "playerRemove";
    public const string PlayerProfileFor = "playerProfileFor";
    /// <summary>
    /// Names built on SignIns keep the plural s in the value, as in "signInsView" and
    /// "signInsLabel", while the SignIn ones do not, as in "signInAdd". The two spellings are
    /// separate names and do not stand for each other.
    /// </summary>
    public const string SignInsView = "signInsView";
    public const string SignInAdd = "signInAdd";
    public const string SignInUse = "signInUse";
    public const string SignInRename = "signInRename";
    public const string SignInHide = "signInHide";
    public const string SignInShow = "signInShow";
    public const string SignInsLabel = "signInsLabel";
    public const string VideoPresetRename = "videoPresetRename";
    public const string UpdateStatus = "updateStatus";
    public const string UpdateCheck = "updateCheck";
    public const string ListenWindow = "listenWindow";
    public const string UpdateInstallNow = "updateInstallNow";
    public const string UpdateSetChannel = "updateSetChannel";
    public const string VideoPlayNextEpisode = "videoPlayNextEpisode";
    public const string MusicPlayNext = "musicPlayNext";
    public const string MusicNextNow = "musicNextNow";
    public const string Players = "players";
    public const string SwitchPlayer = "switchPlayer";
    public const string VideoState = "videoState";
    public const string VideoLibrary = "videoLibrary";
    public const string VideoPlay = "videoPlay";
    public const string VideoServices = "videoServices";
    public const string VideoSwitch = "videoSwitch";
    public const string VideoPlayOn = "videoPlayOn";
    public const string VideoProfile = "videoProfile";
    public const string VideoLibraryTab = "videoLibraryTab";
    public const string VideoProfilesView = "videoProfilesView";
    public const string PlaylistsView = "playlistsView";
    public const string PlaylistsPicker = "playlistsPicker";
    public const string PlaylistCreate = "playlistCreate";
    public const string PlaylistGate = "playlistGate";
    public const string PlaylistSync = "playlistSync";
    public const string PlaylistCopyLocal = "playlistCopyLocal";
    public const string PlaylistSetPublic = "playlistSetPublic";
    public const string PlaylistOpen = "playlistOpen";
    public const string PlaylistRename = "playlistRename";
    public const string PlaylistDelete = "playlistDelete";
    public const string PlaylistUndo = "playlistUndo";
    public const string PlaylistSend = "playlistSend";
    public const string PlaylistImport = "playlistImport";
    public const string PlaylistJob = "playlistJob";
    public const string PlaylistJobConfirm = "playlistJobConfirm";
    public const string PlaylistEdit = "playlistEdit";
    public const string PlaylistPlay = "playlistPlay";
    public const string PlaylistStop = "playlistStop";
    public const string PlaylistMove = "playlistMove";
    public const string VideoRowOrder = "videoRowOrder";
    public const string VideoSetCoverSource = "videoSetCoverSource";
    public const string VideoFreshOrder = "videoFreshOrder";
    public const string VideoWatchlistOrder = "videoWatchlistOrder";
    public const string VideoProfileSet = "videoProfileSet";
    public const string VideoProfileExclude = "videoProfileExclude";
    public const string VideoRefreshStale = "videoRefreshStale";
    public const string VideoFreshness = "videoFreshness";
    public const string VideoSettings = "videoSettings";
    public const string VideoUpdatesStatus = "videoUpdatesStatus";
    public const string VideoRefreshApp = "videoRefreshApp";
    public const string VideoSetPause = "videoSetPause";
    public const string VideoProfilesCommit = "videoProfilesCommit";
    public const string VideoPresetSave = "videoPresetSave";
    public const string VideoPresetDelete = "videoPresetDelete";
    public const string VideoPresetApply = "videoPresetApply";
    public const string VideoCancelPick = "videoCancelPick";
    public const string VideoRemoveInfo = "videoRemoveInfo";
    public const string VideoRemoveContinue = "videoRemoveContinue";
    public const string VideoEpisodes = "videoEpisodes";
    public const string VideoListInfo = "videoListInfo";
    public const string VideoListSet = "videoListSet";
    public const string VideoArtOf = "videoArtOf";
    public const string VideoPlayEpisode = "videoPlayEpisode";
    public const string VideoMultiview = "videoMultiview";
    public const string TitleEpisodes = "titleEpisodes";
    public const string VideoLiveGuide = "videoLiveGuide";
    public const string VideoLiveRead = "videoLiveRead";
    public const string LiveScores = "liveScores";
    public const string LiveNews = "liveNews";
    public const string LiveNowOn = "liveNowOn";
    public const string TmdbLinkState = "tmdbLinkState";
    public const string TmdbLinkStart = "tmdbLinkStart";
    public const string TmdbLinkFinish = "tmdbLinkFinish";
    public const string TmdbUnlink = "tmdbUnlink";
    public const string TmdbRated = "tmdbRated";
    public const string TmdbRate = "tmdbRate";
    public const string WatchlistSet = "watchlistSet";
    public const string WatchlistHas = "watchlistHas";
    public const string WatchlistImport = "watchlistImport";
    public const string WatchlistView = "watchlistView";
    public const string WatchlistHasTitle = "watchlistHasTitle";
    public const string WatchlistSetTitle = "watchlistSetTitle";
    public const string LiveScoreWatch = "liveScoreWatch";
    public const string TitleAlsoOnPlan = "titleAlsoOnPlan";
    public const string TitleAlsoOn = "titleAlsoOn";
    public const string TitleEpisodePlay = "titleEpisodePlay";
    public const string BootTimings = "bootTimings";
    public const string VideoResync = "videoResync";
    public const string VideoLookAhead = "videoLookAhead";
    public const string VideoScout = "videoScout";
    public const string VideoScoutState = "videoScoutState";
    public const string VideoProgramEdges = "videoProgramEdges";
    public const string AdBreakHold = "adBreakHold";
    public const string VideoPictureFrozen = "videoPictureFrozen";
    public const string VideoStartOver = "videoStartOver";
    public const string VideoNextEpisode = "videoNextEpisode";
    public const string VideoTrack = "videoTrack";
    public const string VideoQuality = "videoQuality";
    public const string VideoMenu = "videoMenu";
    public const string VideoMenuRows = "videoMenuRows";
    public const string VideoSearch = "videoSearch";
    public const string VideoLookup = "videoLookup";
    public const string VideoLookupState = "videoLookupState";
    public const string VideoBrowse = "videoBrowse";
    public const string VideoBrowsePlay = "videoBrowsePlay";
    public const string VideoBingeView = "videoBingeView";
    public const string VideoBingeSet = "videoBingeSet";
    public const string VideoBingeHide = "videoBingeHide";
    public const string VideoBingeHidden = "videoBingeHidden";
    public const string VideoBingePlay = "videoBingePlay";
    public const string VideoBrowseRow = "videoBrowseRow";
    public const string VideoLookupView = "videoLookupView";
    public const string VideoPlayResult = "videoPlayResult";
    public const string VideoTune = "videoTune";
    public const string VideoForgetProfile = "videoForgetProfile";
    public const string VideoProfileChoose = "videoProfileChoose";
    public const string VideoProfileAsk = "videoProfileAsk";
    public const string VideoForgetWatch = "videoForgetWatch";
    public const string VideoRefreshLists = "videoRefreshLists";
    public const string LensChoose = "lensChoose";
    public const string LensSetTmdbKey = "lensSetTmdbKey";
    public const string LensDisclosure = "lensDisclosure";
    public const string LensHasKey = "lensHasKey";
    public const string ModelTemplates = "modelTemplates";
    public const string ModelInstantiateTemplate = "modelInstantiateTemplate";
    public const string ModelMigrate = "modelMigrate";
    public const string NewsShelf = "newsShelf";
    public const string ListeningChips = "listeningChips";
    public const string MusicState = "musicState";
    public const string RevealMusic = "revealMusic";
    public const string CollapseMusic = "collapseMusic";
    public const string RestyleVisualization = "restyleVisualization";
    public const string MusicRecent = "musicRecent";
    public const string PlayRecent = "playRecent";
    public const string MusicLibrary = "musicLibrary";
    public const string PlayCollection = "playCollection";
    public const string ResumeService = "resumeService";
    public const string MusicLookup = "musicLookup";
    public const string MusicLookupState = "musicLookupState";
    public const string MusicLookupPick = "musicLookupPick";
    public const string MusicAddToPlaylist = "musicAddToPlaylist";
    public const string MusicStationFromSong = "musicStationFromSong";
    public const string MusicSearch = "musicSearch";
    public const string MusicSuggest = "musicSuggest";
    public const string MusicSuggestState = "musicSuggestState";
    public const string MusicSetSuggestions = "musicSetSuggestions";
    public const string MusicSearchState = "musicSearchState";
    public const string MusicSearchPlay = "musicSearchPlay";
    public const string MusicUpNext = "musicUpNext";
    public const string MusicLyrics = "musicLyrics";
    public const string MusicLyricsState = "musicLyricsState";
    public const string MusicUpNextState = "musicUpNextState";
    public const string RecycleApp = "recycleApp";
    public const string MusicPanelNav = "musicPanelNav";
    public const string MusicPanelHome = "musicPanelHome";
    public const string MusicPanelUpNext = "musicPanelUpNext";
    public const string MusicQueueRemove = "musicQueueRemove";
    public const string MusicQueueSkip = "musicQueueSkip";
    public const string MusicQueueRemoveState = "musicQueueRemoveState";
    public const string MusicHistory = "musicHistory";
    public const string MusicHistoryClear = "musicHistoryClear";
    public const string MusicHistoryPlay = "musicHistoryPlay";
    public const string MusicPanelPlay = "musicPanelPlay";
    public const string MusicPanelLibrary = "musicPanelLibrary";
    public const string MusicSources = "musicSources";
    public const string SetIntermissionAmbient = "setIntermissionAmbient";
    public const string RegisterStylePalettes = "registerStylePalettes";
    public const string NoteArtworkColors = "noteArtworkColors";
    public const string SceneStep = "sceneStep";
    /// <summary>
    /// The same identifier UiRoute also exists in Ops, with the value "ui.route". If both classes
    /// are brought in with using static, an unqualified UiRoute is ambiguous and will not compile,
    /// so write HostCalls.UiRoute or Ops.UiRoute.
    /// </summary>
    public const string UiRoute = "uiRoute";
    public const string ModelClassifyLayout = "modelClassifyLayout";
    public const string ModelNearestBucket = "modelNearestBucket";
    public const string ModelRepresentativeRect = "modelRepresentativeRect";
    public const string ModelClassRatio = "modelClassRatio";
    public const string ModelFacetPresets = "modelFacetPresets";
    public const string ModelPresetFacet = "modelPresetFacet";
    public const string ModelLoginRedirect = "modelLoginRedirect";
    /// <summary>
    /// The Js suffix stays capitalised in the value, because only the first letter of the
    /// identifier is lowercased, giving "modelFacetPickerJs".
    /// </summary>
    public const string ModelFacetPickerJs = "modelFacetPickerJs";
    public const string ModelFacetPickPollJs = "modelFacetPickPollJs";
    public const string ModelFacetPickStopJs = "modelFacetPickStopJs";
    public const string ModelPickPollJs = "modelPickPollJs";
    public const string ModelPickStopJs = "modelPickStopJs";
    public const string ModelSelectorRectJs = "modelSelectorRectJs";
    public const string ModelOpenAppSurface = "modelOpenAppSurface";
    /// <summary>
    /// A new name that follows the lowercase-first-letter rule cannot repeat an existing value,
    /// because C# already rejects a repeated identifier within one class. A value written any other
    /// way would need its own check against the values above.
    /// </summary>
    public const string ModelCloseAppSurface = "modelCloseAppSurface";
}
