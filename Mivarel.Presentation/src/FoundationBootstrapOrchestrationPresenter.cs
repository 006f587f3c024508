/*
 * Turns foundation bootstrap flags into decisions: blocking overlay or quiet status at begin,
 * abort when the epoch went stale across an await, and apply the warm pair or enqueue compare
 * enrichment only after success.
 */
namespace Mivarel.Presentation;

public static class FoundationBootstrapOrchestrationPresenter
{
    /// <summary>
    /// 决定 begin 阶段是显示阻塞遮罩还是静默更新主栏状态。
    /// </summary>
    public static FoundationBootstrapBeginUiMode DecideBeginUi(bool showProgressOverlay)
        => showProgressOverlay
            ? FoundationBootstrapBeginUiMode.BlockingProgressOverlay
            : FoundationBootstrapBeginUiMode.QuietUpdatingStatus;

    public static bool ShouldAbortAfterAwaitForStaleEpoch(bool epochIsCurrent) => !epochIsCurrent;

    public static bool ShouldApplyWarmPair(bool succeeded, bool hasWarmPair) => succeeded && hasWarmPair;

    public static bool ShouldEnqueueCompareEnrich(bool succeeded, bool epochIsCurrent)
        => succeeded && epochIsCurrent;

    /// <summary>
    /// A stale run reruns only while the board shell is not warm-ready, so stale plus warm-ready
    /// means no rerun.
    /// </summary>
    public static bool ShouldRerunAfterStaleExit(bool epochIsCurrent, bool boardShellWarmReady)
        => !epochIsCurrent && !boardShellWarmReady;
}
