namespace Mivarel.Presentation;

/// <summary>
/// 账户面板隐藏时仍物化三类数据的判定（纯逻辑，便于单测）。
/// </summary>
public static class AccountHiddenRealtimeGatePresenter
{
    /// <summary>
    /// 是否执行 <c>RefreshRowQuotesAsync</c> 物化三类数据（表态曲线 / 本地审计 / 累计结转追溯）。
    /// </summary>
    public static bool ShouldMaterializeAssets(
        bool panelVisible,
        bool holdingsBindPrewarmInProgress) =>
        panelVisible || holdingsBindPrewarmInProgress;

    /// <summary>
    /// 是否执行 <c>LoadOverviewReportAsync</c> 物化估算/交易报表（无报表列，始终 gate）。
    /// </summary>
    public static bool ShouldMaterializeReport(bool panelVisible) => panelVisible;
}
