/*
 * Pure decision tables for redrawing after an incremental pack install; callers carry out the
 * returned plans. A warm board shell gets a quiet refresh that keeps the viewport and only updates
 * the mid status. Otherwise a hard invalidate blanks the viewport and shows a progress overlay. In
 * idle finalize, one pending flag switches on all three follow-up actions together. The detail
 * trend is then reapplied only when the workspace is open and a fund code is present.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 增量安装后重绘收口决策表（WPF 注入 Debug/刷新动作）。
/// </summary>
public static class NavBinPackInstallRedrawPresenter
{
    /// <summary>
    /// 主线程失效重载决策：壳层已热时安静刷新；否则遮罩全量巡航。
    /// </summary>
    public static NavBinHotBoardInvalidatePlan DecideHotBoardInvalidate(bool boardShellWarmReady) =>
        boardShellWarmReady
            ? new NavBinHotBoardInvalidatePlan(
                Mode: NavBinHotBoardInvalidateMode.QuietRefresh,
                BlankViewport: false,
                ShowProgressOverlay: false,
                UpdateMidStatusUpdating: true)
            : new NavBinHotBoardInvalidatePlan(
                Mode: NavBinHotBoardInvalidateMode.HardInvalidate,
                BlankViewport: true,
                ShowProgressOverlay: true,
                UpdateMidStatusUpdating: false);

    /// <summary>安静刷新完成后是否保留 <c>_boardCache</c>（仅常驻主源或当前 probe 可信）。</summary>
    public static bool ShouldRetainBoardCache(bool quietRefresh, bool isResidentPrimaryOrCurrent) =>
        quietRefresh && isResidentPrimaryOrCurrent;

    /// <summary>
    /// Idle 待收尾时基金详情走势重挂决策纯判定。
    /// </summary>
    /// <param name="workspaceOpen">当前是否停留在基金详情工作区（<c>ShellDisplayMode.TrendAnalysis</c>）。<b>必须是工作区状态门闩真值</b>，不能再按代码派生。</param>
    /// <param name="fundCode">工作区 <c>_currentDisplayedSeriesCode</c>；空白时跳过。</param>
    public static NavBinOpenDetailTrendReapplyDecision DecideOpenFundDetailTrendReapply(
        bool workspaceOpen,
        string? fundCode)
    {
        if (!workspaceOpen)
        {
            return NavBinOpenDetailTrendReapplyDecision.Skip;
        }

        // A whitespace-only code counts as absent, just as null does.
        if (string.IsNullOrWhiteSpace(fundCode))
        {
            return NavBinOpenDetailTrendReapplyDecision.Skip;
        }

        return NavBinOpenDetailTrendReapplyDecision.Reapply;
    }

    /// <summary>
    /// Idle 收尾阶段：消费待收尾标记、重载 keypad、评估详情走势重挂。
    /// </summary>
    public static NavBinFinalizeIdlePlan DecideFinalizeIdleActions(
        bool pending)
    {
        // With nothing pending the flag is not consumed, so the plan leaves the gate state
        // untouched.
        if (!pending)
        {
            return new NavBinFinalizeIdlePlan(
                ConsumePending: false,
                ReloadKeypad: false,
                EvaluateDetailTrendReapply: false);
        }

        // All three actions hang on the same flag; no plan enables only some of them.
        return new NavBinFinalizeIdlePlan(
            ConsumePending: true,
            ReloadKeypad: true,
            EvaluateDetailTrendReapply: true);
    }
}
