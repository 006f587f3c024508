/*
 * Decides, after a save-preferences operation, whether the displayed retry hint can be cleared. It
 * returns that decision together with the expected hint text it was checked against.
 */
namespace Mivarel.Presentation;

/// <summary>保存偏好：成功态是否可清兜底重试提示。</summary>
public static class AccountPostWriteSnapshotFallbackHintPresenter
{
    /// <summary>
    /// 以保存偏好兜底重试提示为预期文案，判定当前提示是否可清。
    /// </summary>
    public static AccountPostWriteSnapshotFallbackHintPlan BuildClearPlan(
        bool isOperationSuccess,
        string? currentRetryHint,
        string? accountAssetsRefreshStatusText,
        string? accountReportRefreshStatusText)
    {
        // Built once, so the comparison and the returned ExpectedRetryHint use the same string.
        // Clearing also requires success and no deferred tag on either status line.
        var expectedRetryHint = AccountCenterOperationTextHelper.BuildSavePreferencesRemoteFallbackRetryHint();
        return new AccountPostWriteSnapshotFallbackHintPlan(
            AccountPostWriteSnapshotFallbackHelper.ShouldClearRetryHint(
                isOperationSuccess,
                currentRetryHint,
                expectedRetryHint,
                accountAssetsRefreshStatusText,
                accountReportRefreshStatusText),
            expectedRetryHint);
    }
}

/// <summary>保存偏好成功后的清除重试提示决策。</summary>
/// <param name="ShouldClear">是否清除当前重试提示。</param>
/// <param name="ExpectedRetryHint">与保存兜底失败同一字面量。</param>
public sealed record AccountPostWriteSnapshotFallbackHintPlan(
    bool ShouldClear,
    string ExpectedRetryHint);
