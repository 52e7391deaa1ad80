namespace RalteLin.Channel;

using System.Text.Json;
using System.Text.Json.Serialization;

// ---------------------------------------------------------------------------
// Canonical C# shapes for session channel commands.
// ---------------------------------------------------------------------------

// net.submitCompatReport
public sealed record NetSubmitCompatReportCommand(
    [property: JsonPropertyName("report")] string Report);

// net.applyBlockHosts
public sealed record NetApplyBlockHostsCommand(
    [property: JsonPropertyName("sourceId")] string SourceId,
    [property: JsonPropertyName("name")] string Name,
    [property: JsonPropertyName("hosts")] JsonElement? Hosts = null);

// net.fetchStatic - fetch a URL.
public sealed record NetFetchStaticCommand(
    [property: JsonPropertyName("url")] string Url);

// net.fetchKeyed - fetch with headers, method and body.
public sealed record NetFetchKeyedCommand(
    [property: JsonPropertyName("url")] string Url,
    [property: JsonPropertyName("headers")] string Headers,
    [property: JsonPropertyName("method")] string? Method = null,
    [property: JsonPropertyName("body")] string? Body = null);

// Runtime error message.
public sealed record RuntimeErrorCommand(
    [property: JsonPropertyName("message")] string Message);

// ---------------------------------------------------------------------------
// Remote pairing and HTTP response commands.
// ---------------------------------------------------------------------------

// remote.paired - signals that a peer device has completed pairing.
public sealed record RemotePairedCommand(
    [property: JsonPropertyName("token")] string Token);

// remote.pairing - signals that a peer device is completing a pairing request.
public sealed record RemotePairingCommand(
    [property: JsonPropertyName("url")] string Url,
    [property: JsonPropertyName("token")] string Token);

/// <summary>
/// Carries a count of paired peer devices in the JSON field "n". It is typed as double, so
/// System.Text.Json accepts any JSON number, including a fractional value such as 2.5 that would
/// fail to deserialize into an int. If "n" is absent, the serializer fills the constructor parameter with
/// its default, so N reads as 0 and cannot be told apart from a real zero count.
/// </summary>
public sealed record RemotePairedCountCommand(
    [property: JsonPropertyName("n")] double N);

// http.response - delivers the result of an http host call.
public sealed record HttpResponseCommand(
    [property: JsonPropertyName("requestId")] double RequestId,
    [property: JsonPropertyName("status")] double Status,
    [property: JsonPropertyName("body")] string Body,
    [property: JsonPropertyName("contentType")] string ContentType);
