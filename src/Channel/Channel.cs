/*
 * Records that System.Text.Json fills from command payloads, one per command. JsonPropertyName
 * pins each camelCase wire field to its constructor parameter, so renaming a property leaves the
 * wire format unchanged.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace RalteLin.Channel;

// ============================================================
// RalteLin.Channel — typed command payloads
//
// Parsed, typed payload records:
//   - the media.*, input.* and update.* command payloads, store.set
//     and alarm.setTone;
//   - UpdateApplyCommand carries the release object itself.
// ============================================================

// ---- Media ----

public sealed record MediaAppBackCommand(
    [property: JsonPropertyName("package")] string Package);

/// <summary>
/// A missing "enable" field binds as false rather than failing.
/// </summary>
public sealed record MediaServeAudioCommand(
    [property: JsonPropertyName("transport")] string Transport,
    [property: JsonPropertyName("enable")] bool Enable);

/// <summary>
/// Offer, ice and close all name their target with the same "listener" field.
/// </summary>
public sealed record MediaWebrtcOfferCommand(
    [property: JsonPropertyName("listener")] string Listener,
    [property: JsonPropertyName("offerSdp")] string OfferSdp);

public sealed record MediaWebrtcIceCommand(
    [property: JsonPropertyName("listener")] string Listener,
    [property: JsonPropertyName("candidate")] string Candidate);

public sealed record MediaWebrtcCloseCommand(
    [property: JsonPropertyName("listener")] string Listener);

// ---- Input ----

public sealed record InputStartPairingCommand;
/// <summary>
/// Having no parameters, these bind from any JSON object and ignore its fields.
/// </summary>
public sealed record InputListRemotesCommand;

// ---- Update ----

public sealed record UpdateFetchManifestCommand(
    [property: JsonPropertyName("url")] string Url);

/// <summary>
/// Release holds the raw JSON element without further parsing, so callers must check its shape. It
/// stays null when "release" is absent.
/// </summary>
public sealed record UpdateApplyCommand(
    [property: JsonPropertyName("release")] JsonElement? Release = null);

// ---- store.set ----

public sealed record StoreSetCommand(
    [property: JsonPropertyName("key")] string Key,
    [property: JsonPropertyName("value")] string Value);

// ---- alarm.setTone ----

public sealed record AlarmSetToneCommand(
    [property: JsonPropertyName("playing")] bool Playing);
