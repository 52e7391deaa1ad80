/*
 * Parses the single argument as a channel message and prints its op and requestId. It then prints
 * whether the op is registered, its request-lane flag and whether it is in M1. For surface.setRect
 * it also prints the rect read from the same text.
 */
using System.Text.Json;
using RalteLin.Channel;

// Reads one channel message, given as JSON text, the way the host reads what the UI sends.
if (args.Length != 1)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- '<channel message JSON>'");
    return 2;
}
var message = args[0];
var envelope = JsonSerializer.Deserialize<CommandEnvelope>(message)!;
Console.WriteLine($"op: {envelope.Op}, requestId: {envelope.RequestId?.ToString() ?? "none"}");
// An unregistered op is a normal outcome and exits 0; only wrong usage exits 2.
if (!ChannelSchema.RequestLane.TryGetValue(envelope.Op, out var requestLane))
{
    Console.WriteLine("not registered");
    return 0;
}
Console.WriteLine($"registered, {(requestLane ? "on" : "not on")} the request lane, {(ChannelSchema.M1.Contains(envelope.Op) ? "in" : "not in")} M1");
if (envelope.Op == Ops.SurfaceSetRect)
{
    var command = JsonSerializer.Deserialize<SurfaceSetRectCommand>(message)!;
    Console.WriteLine($"{command.Id}: x {command.Rect.X}, y {command.Rect.Y}, w {command.Rect.W}, h {command.Rect.H}");
}
return 0;
