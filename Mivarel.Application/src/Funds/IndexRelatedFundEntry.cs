namespace Mivarel.Application.Funds;

/// <summary>
/// 指数相关基金精简引用条目。
/// </summary>
public sealed record IndexRelatedFundEntry(string Code, string Name);
