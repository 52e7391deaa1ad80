/*
 * Immutable record pairing a string Id with a boolean On, serialized as JSON "id" and "on".
 */
using System.Text.Json.Serialization;

namespace RalteLin.Channel;

public sealed record SurfaceSetPlayGateCommand(
    [property: JsonPropertyName("id")] string Id,
    [property: JsonPropertyName("on")] bool On);
