namespace Mivarel.Application.Funds;

/// <summary>
/// 基金经理详情（<c>jjjl_info</c>）：现任、历任与全部经理；列表可为空，但不为 null。
/// </summary>
public sealed record FundManagerProfileSnapshot(
    IReadOnlyList<FundManagerProfileEntry> Current,
    IReadOnlyList<FundManagerProfileEntry> Former,
    IReadOnlyList<FundManagerProfileEntry> Managers);
