using System.Text.Json.Serialization;

namespace RalteLin.Channel;

/// <summary>
/// The update.discard payload; it carries no fields.
/// </summary>
public sealed record UpdateDiscardCommand;

/// <summary>
/// The store.remove payload, naming the settings store key to remove.
/// </summary>
/// <param name="Key">The key to remove.</param>
public sealed record StoreRemoveCommand([property: JsonPropertyName("key")] string Key);
