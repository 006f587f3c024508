/*
 * Builds the one-line status text for an account refresh. Apart from the initial text, each
 * variant goes through Build, which joins the recent-refresh prefix, the local timestamp and a
 * detail in full-width parentheses. Success and failure details are a fixed prefix plus trimmed
 * caller text.
 */
namespace Mivarel.Presentation;

public static class AccountRefreshStatusPresenter
{
    public static string BuildInitial() => AccountRefreshStatusCopyPresenter.Initial;

    public static string BuildRunning(DateTime now) => Build(now, AccountRefreshStatusCopyPresenter.DetailRunning);

    public static string BuildSkippedAnonymous(DateTime now) =>
        Build(now, AccountRefreshStatusCopyPresenter.DetailSkippedAnonymous);

    public static string BuildSuccess(DateTime now, string? traceSuffix) =>
        Build(now, AccountRefreshStatusCopyPresenter.DetailSuccessPrefix + Normalize(traceSuffix));

    public static string BuildFailure(DateTime now, string? reason)
    {
        var normalized = Normalize(reason);
        return Build(now,
            AccountRefreshStatusCopyPresenter.DetailFailurePrefix +
            (string.IsNullOrWhiteSpace(normalized) ? AccountRemoteFailureCopyPresenter.ReasonUnknown : normalized));
    }

    private static string Build(DateTime now, string detail)
    {
        // HH gives a 24-hour clock and every field is zero-padded, so the timestamp always has the
        // same width.
        return $"{AccountRefreshStatusCopyPresenter.RecentRefreshPrefix}{now:yyyy-MM-dd HH:mm:ss}（{detail}）";
    }

    private static string Normalize(string? value)
    {
        // Null becomes empty, so BuildSuccess with no trace suffix shows just the success prefix.
        return value?.Trim() ?? string.Empty;
    }
}
