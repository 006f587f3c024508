using System.Collections.Generic;

namespace Mivarel.Application.Funds;

/// <summary>
/// 基金标签快照。
/// </summary>
public sealed record FundTagSnapshot(string FundCode, string? Shell, string? ClassL1, string? ClassL2, string? Commodity, IReadOnlyList<FundTagItem> Tags, IReadOnlyList<string> Themes, string? IndexCode, string? IndexName = null);
