/*
 * Checks the channel records and registries against their JSON wire form. The tests read an
 * envelope and a typed payload from one message, round-trip each payload record to identical text,
 * check that absent optional fields take defaults and that a quoted number is refused, and check
 * that RequestLane, M1, Ops, HostCalls and SurfaceEvents agree. The registry checks read public
 * static fields through reflection, so a new Ops constant fails them until RequestLane also has it
 * as a key.
 */
using System.Reflection;
using System.Text.Json;
using RalteLin.Channel;

namespace RalteLin.Tests;

public class ChannelTests
{
    [Fact]
    public void ReadsTheEnvelopeAndTheRectPayload()
    {
        const string message = """{"op":"surface.setRect","requestId":3,"id":"tile-1","rect":{"x":12,"y":34,"w":640,"h":360}}""";
        // Both records read the same message; with default options each binds only the properties
        // it names and skips the rest, so envelope and payload come from one text.
        var envelope = JsonSerializer.Deserialize<CommandEnvelope>(message)!;
        var command = JsonSerializer.Deserialize<SurfaceSetRectCommand>(message)!;

        Assert.Equal(new CommandEnvelope(Ops.SurfaceSetRect, 3), envelope);
        Assert.Equal(new SurfaceSetRectCommand("tile-1", new ChannelRect(12, 34, 640, 360)), command);
        // Serializing writes only id and rect, because op and requestId belong to the envelope,
        // not the payload; the double 12 writes back as 12, not 12.0.
        Assert.Equal("""{"id":"tile-1","rect":{"x":12,"y":34,"w":640,"h":360}}""", JsonSerializer.Serialize(command));
    }

    /// <summary>
    /// Each sample is read into the named record and written back, so matching text checks both the
    /// JsonPropertyName mapping and the property order; samples must list fields in declaration
    /// order. Default options also write null properties, so every optional field is present.
    /// Values like 250.5 and 1.25 survive because those fields are not integers, and the hosts
    /// array survives as a raw JsonElement.
    /// </summary>
    [Theory]
    [InlineData(typeof(SurfaceSetPresenceCommand), """{"id":"a","presence":"peek","rect":{"x":1,"y":2,"w":3,"h":4},"durationMs":250.5}""")]
    [InlineData(typeof(SurfaceCreateCommand), """{"id":"a","profile":"p","background":"#000","zoom":1.25,"blocking":true,"placeholder":false,"viewport":"v","uaPlatform":"u","launch":"l","label":"b","kind":"k"}""")]
    [InlineData(typeof(SurfaceInjectCommand), """{"id":"a","css":"c","js":"j"}""")]
    [InlineData(typeof(SurfaceShowIntermissionCommand), """{"id":"a","source":"s","look":"l"}""")]
    [InlineData(typeof(UiTapResultCommand), """{"id":"a","action":"b","did":"c","audio":"d","error":"e"}""")]
    [InlineData(typeof(UiVideoPickCommand), """{"title":"t","service":"s","window":2,"poster":"p"}""")]
    [InlineData(typeof(UiRoomStepCommand), """{"on":true,"delayMs":40,"who":"w"}""")]
    [InlineData(typeof(UiSceneAppliedCommand), """{"sceneId":"s","player":"p"}""")]
    [InlineData(typeof(MediaLaunchCommand), """{"package":"p","deepLink":"d"}""")]
    [InlineData(typeof(MediaWebrtcOfferCommand), """{"listener":"l","offerSdp":"o"}""")]
    [InlineData(typeof(NetFetchKeyedCommand), """{"url":"u","headers":"h","method":"m","body":"b"}""")]
    [InlineData(typeof(HttpResponseCommand), """{"requestId":7,"status":200,"body":"b","contentType":"text/plain"}""")]
    [InlineData(typeof(RemotePairingCommand), """{"url":"u","token":"t"}""")]
    [InlineData(typeof(StoreSetCommand), """{"key":"k","value":"v"}""")]
    [InlineData(typeof(StoreRemoveCommand), """{"key":"k"}""")]
    [InlineData(typeof(SurfaceSetZCommand), """{"id":"a","z":3}""")]
    [InlineData(typeof(SurfaceSetPlayGateCommand), """{"id":"a","on":true}""")]
    [InlineData(typeof(NetApplyBlockHostsCommand), """{"sourceId":"s","name":"n","hosts":["a.test","b.test"]}""")]
    public void PayloadsKeepTheirWireNamesBothWays(Type record, string json) =>
        Assert.Equal(json, JsonSerializer.Serialize(JsonSerializer.Deserialize(json, record), record));

    /// <summary>
    /// A missing optional field comes back as its C# default: false for the bool, and null for the
    /// strings, the JsonElement release, the rect and the envelope's requestId.
    /// </summary>
    [Fact]
    public void AbsentOptionalFieldsTakeTheirDefaults()
    {
        Assert.False(JsonSerializer.Deserialize<MediaServeAudioCommand>("""{"transport":"t"}""")!.Enable);
        Assert.Null(JsonSerializer.Deserialize<MediaLaunchCommand>("""{"package":"p"}""")!.DeepLink);
        Assert.Null(JsonSerializer.Deserialize<UpdateApplyCommand>("{}")!.Release);
        Assert.Null(JsonSerializer.Deserialize<SurfaceSetPresenceCommand>("""{"id":"a","durationMs":1}""")!.Rect);
        Assert.Null(JsonSerializer.Deserialize<CommandEnvelope>("""{"op":"ui.route"}""")!.RequestId);
        // A present release is kept as raw JSON, so its inner fields are read through JsonElement.
        var release = JsonSerializer.Deserialize<UpdateApplyCommand>("""{"release":{"v":"1.2"}}""")!.Release!.Value;
        Assert.Equal("1.2", release.GetProperty("v").GetString());
    }

    /// <summary>
    /// window must be a JSON number; default options do not read numbers from strings, so the
    /// quoted value throws JsonException.
    /// </summary>
    [Fact]
    public void AQuotedWindowIsRefused() =>
        Assert.Throws<JsonException>(() =>
            JsonSerializer.Deserialize<UiVideoPickCommand>("""{"title":"t","service":"s","window":"2"}"""));

    /// <summary>
    /// RequestLane holds a flag for each registered op. SurfaceGoBack is on the lane and
    /// SurfaceSetRect is registered but off it. An unknown name is simply not a key, so ContainsKey
    /// is the test for it.
    /// </summary>
    [Fact]
    public void TheRegistryKnowsEachMethodItsLaneAndTheMinimumSet()
    {
        Assert.True(ChannelSchema.RequestLane[Ops.SurfaceGoBack]);
        Assert.False(ChannelSchema.RequestLane[Ops.SurfaceSetRect]);
        Assert.False(ChannelSchema.RequestLane.ContainsKey("surface.fly"));
        Assert.Contains(Ops.SurfaceSetRect, ChannelSchema.M1);
        Assert.DoesNotContain(Ops.MediaLaunch, ChannelSchema.M1);
    }

    /// <summary>
    /// Collects every public static field of a registry class and casts its value to string; const
    /// fields count, since reflection sees them as static fields, and a field of another type would
    /// make the cast throw.
    /// </summary>
    static string[] Values(Type registry) =>
        registry.GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => (string)f.GetValue(null)!).ToArray();

    [Fact]
    public void EveryOpIsRegisteredAndTheMinimumSetLiesWithinTheRegistry()
    {
        var registered = ChannelSchema.RequestLane.Keys.ToHashSet();
        // Assert.Subset takes the superset first, so this requires every Ops value to be a key of
        // RequestLane, and the next line does the same for every member of M1.
        Assert.Subset(registered, Values(typeof(Ops)).ToHashSet());
        Assert.Subset(registered, ChannelSchema.M1);
    }

    [Fact]
    public void OpHostCallAndEventNamesAreUniqueAcrossTheRegistries()
    {
        // Names from all three registries are pooled, so a duplicate within one registry or across
        // two makes Distinct shorter than the array.
        var names = new[] { typeof(Ops), typeof(HostCalls), typeof(SurfaceEvents) }.SelectMany(Values).ToArray();
        Assert.Equal(names.Length, names.Distinct().Count());
    }
}
