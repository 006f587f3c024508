namespace Mivarel.Presentation;

/// <summary>
/// 详情页趋势区可见性状态（与 Android FundDetailTrendWorkspaceState 对齐）。
/// </summary>
public sealed record FundDetailTrendWorkspaceState(
    bool IsTrendHostVisible,
    bool IsLegacyBoardVisible);
