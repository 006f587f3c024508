namespace Mivarel.Application.Funds;

/// <summary>
/// 基金标签项。
/// </summary>
public sealed record FundTagItem(string Code, string Title, string? Layer);
