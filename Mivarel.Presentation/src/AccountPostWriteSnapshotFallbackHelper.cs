/*
 * Recognizes messages saying a snapshot reload failed after a write, and manages the deferred tag
 * on refresh status lines. BuildRefreshStatus adds the tag to successful lines and
 * HasRefreshStatusTag detects it. ShouldClearRetryHint keeps a retry hint while either status line
 * still carries the tag.
 */
namespace Mivarel.Presentation;

/// <summary>识别 Service 已提交但读面回退文案，与桌面首页保存路径共用。</summary>
public static class AccountPostWriteSnapshotFallbackHelper
{
    /// <summary>消息是否含快照重载失败标记。</summary>
    public static bool IsSnapshotReloadFallbackMessage(string message)
    {
        var h = message?.Trim() ?? string.Empty;
        // Matches the marker anywhere in the trimmed text, ignoring case; null or blank messages
        // return false.
        return !string.IsNullOrWhiteSpace(h) && h.Contains("snapshot reload failed:", System.StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// 成功刷新态「最近刷新」状态行：快照重载回退时叠加延后尾标。
    /// </summary>
    public static string BuildRefreshStatus(string? refreshStatusText, System.DateTime now)
    {
        var t = refreshStatusText?.Trim() ?? string.Empty;
        if (string.IsNullOrWhiteSpace(t))
        {
            // 无状态行时以当前时间生成并附尾标。
            return $"{AccountRefreshStatusCopyPresenter.RecentRefreshPrefix}{now:yyyy-MM-dd HH:mm:ss}（{AccountRefreshStatusCopyPresenter.DeferredTag}）";
        }

        // Only attach tail tag on successful refresh status lines.
        if (!IsSuccessfulRefreshStatus(t))
        {
            // Failure and other non-success lines come back trimmed but otherwise unchanged.
            return t;
        }

        // Already-tagged lines are returned as they are, so repeated calls never stack the tag.
        if (HasRefreshStatusTag(t))
        {
            return t;
        }

        // Insert the deferred tag before the last closing bracket, or append a bracketed tag.
        int close = t.LastIndexOf('）');
        if (close < 0)
        {
            return t + "（" + AccountRefreshStatusCopyPresenter.DeferredTag + "）";
        }

        // For example "…（A）" becomes "…（A，tag）"; only the last full-width closing bracket is used.
        return t[..close] + "，" + AccountRefreshStatusCopyPresenter.DeferredTag + "）";
    }

    /// <summary>标题含成功标记，允许附加 deferred tag。</summary>
    public static bool IsSuccessfulRefreshStatus(string? refreshStatusText) =>
        (refreshStatusText?.Trim() ?? string.Empty).Contains(AccountRefreshStatusCopyPresenter.SuccessMarker, System.StringComparison.Ordinal);

    /// <summary>标题已含延后尾标。</summary>
    public static bool HasRefreshStatusTag(string? refreshStatusText)
    {
        var t = refreshStatusText?.Trim() ?? string.Empty;
        return !string.IsNullOrWhiteSpace(t) && t.Contains(
            AccountRefreshStatusCopyPresenter.DeferredTag,
            System.StringComparison.Ordinal);
    }

    /// <summary>
    /// 保存偏好成功后是否可清兜底重试提示。
    /// 资产/明细任一「刷新状态」仍带延后尾标时须保留提示（见 <see cref="BuildRefreshStatus"/>）。
    /// </summary>
    public static bool ShouldClearRetryHint(
        bool isOperationSuccess,
        string? currentRetryHint,
        string expectedRetryHint,
        string? accountAssetsRefreshStatusText,
        string? accountReportRefreshStatusText)
    {
        if (!isOperationSuccess)
        {
            return false;
        }

        // The current hint is trimmed before the ordinal comparison but the expected hint is not;
        // a null current hint compares as empty.
        if (!string.Equals(
                currentRetryHint?.Trim() ?? string.Empty,
                expectedRetryHint,
                System.StringComparison.Ordinal))
        {
            return false;
        }

        return !HasRefreshStatusTag(accountAssetsRefreshStatusText)
            && !HasRefreshStatusTag(accountReportRefreshStatusText);
    }
}
