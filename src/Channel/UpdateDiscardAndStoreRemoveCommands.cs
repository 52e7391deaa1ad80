using System.Text.Json.Serialization;

namespace RalteLin.Channel;

/// <summary>
/// 当前表格店发生修改但不需要同步到其他终端
/// </summary>
public sealed record UpdateDiscardCommand;

/// <summary>
/// 从临时表格中删除一个元素
/// </summary>
/// <param name="Key">元素的唯一标识符</param>
public sealed record StoreRemoveCommand([property: JsonPropertyName("key")] string Key);
