/*
 * Produces the English diagnostic log lines for account screens: four fixed messages as constants,
 * plus builder methods that each return a one-line string with a fixed prefix and a key=value or
 * "type: message" layout. Every builder formats through string.Create with
 * CultureInfo.InvariantCulture, so numeric parts such as the reset epoch never pick up
 * locale-specific formatting. Arguments are inserted as given, with no quoting or escaping, so a
 * message containing spaces or newlines appears verbatim in the line.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 账户相关诊断日志文案集中工厂。
///
/// <para>
/// 每条方法返回的字符串结构固定，便于日志 grep；
/// `const string` 常量可直接引用。
/// </para>
/// </summary>
public static class AccountDiagLogPresenter
{
    /// <summary>
    /// Both fallback constants record that a missing market reference made a date default to
    /// DateTime.Today.
    /// </summary>
    public const string DealSeedDateFallbackLog = "market-ref missing; deal seedDate falls back to DateTime.Today";

    public const string AccountReportDateRangeFallbackLog = "market-ref missing; AccountReportDateRange falls back to DateTime.Today";

    /// <summary>
    /// Paired messages: the first for an account-switcher refresh postponed while a modal is open,
    /// the second for the refresh that runs after the modal.
    /// </summary>
    public const string AccountSwitcherDeferredModalOpenLog = "account-switcher refresh deferred: modal-open";

    public const string AccountSwitcherFlushAfterModalLog = "account-switcher refresh flush-after-modal";

    /// <summary>工厂：<c>deal-entry open tab={targetTab}</c>。</summary>
    public static string BuildDealEntryOpenLog(string targetTab)
    {
        // For targetTab "fund" this yields "deal-entry open tab=fund"; a null tab leaves the value
        // after "tab=" empty.
        return string.Create(CultureInfo.InvariantCulture, $"deal-entry open tab={targetTab}");
    }

    /// <summary>工厂：<c>deal-entry failed tab={targetTab} err={error}</c>。</summary>
    public static string BuildDealEntryFailedLog(string targetTab, string error)
    {
        // The error text follows err= without delimiters, so any spaces in it run on to the end of
        // the line.
        return string.Create(CultureInfo.InvariantCulture, $"deal-entry failed tab={targetTab} err={error}");
    }

    /// <summary>工厂：<c>deal-entry unsupported tab={targetTab}</c>。</summary>
    public static string BuildDealEntryUnsupportedLog(string targetTab)
    {
        return string.Create(CultureInfo.InvariantCulture, $"deal-entry unsupported tab={targetTab}");
    }

    /// <summary>工厂：<c>deal-fund-universe {exceptionType}: {message}</c>。</summary>
    public static string BuildDealFundUniverseFailLog(string exceptionType, string message)
    {
        // Exception-style builders share the layout of prefix, exception type, colon and message;
        // for example ("IOException", "disk full") gives "deal-fund-universe IOException: disk
        // full".
        return string.Create(CultureInfo.InvariantCulture, $"deal-fund-universe {exceptionType}: {message}");
    }

    /// <summary>工厂：<c>money-carry fetch {fundCode} {exceptionType}: {message}</c>。</summary>
    public static string BuildMoneyCarryFetchFailLog(string fundCode, string exceptionType, string message)
    {
        return string.Create(CultureInfo.InvariantCulture, $"money-carry fetch {fundCode} {exceptionType}: {message}");
    }

    /// <summary>工厂：<c>account-local-reset epoch={epoch} reason={reason}</c>。</summary>
    public static string BuildAccountLocalResetLog(int epoch, string reason)
    {
        // The int epoch is formatted with the invariant culture, so epoch 3 and reason "logout"
        // give "account-local-reset epoch=3 reason=logout".
        return string.Create(CultureInfo.InvariantCulture, $"account-local-reset epoch={epoch} reason={reason}");
    }

    /// <summary>工厂：<c>account-local-reset invalidate-stats soft-fail {exceptionType}: {message}</c>。</summary>
    public static string BuildAccountLocalResetInvalidateStatsSoftFailLog(string exceptionType, string message)
    {
        return string.Create(CultureInfo.InvariantCulture, $"account-local-reset invalidate-stats soft-fail {exceptionType}: {message}");
    }

    /// <summary>工厂：<c>account-switcher load failed: {message}</c>。</summary>
    public static string BuildAccountSwitcherLoadFailedLog(string message)
    {
        return string.Create(CultureInfo.InvariantCulture, $"account-switcher load failed: {message}");
    }

    /// <summary>工厂：<c>overview-server-soft-fail {exceptionType}: {message}</c>。</summary>
    public static string BuildOverviewServerSoftFailLog(string exceptionType, string message)
    {
        return string.Create(CultureInfo.InvariantCulture, $"overview-server-soft-fail {exceptionType}: {message}");
    }

    /// <summary>工厂：<c>assets-server-soft-fail {exceptionType}: {message}</c>。</summary>
    public static string BuildAssetsServerSoftFailLog(string exceptionType, string message)
    {
        return string.Create(CultureInfo.InvariantCulture, $"assets-server-soft-fail {exceptionType}: {message}");
    }

    /// <summary>工厂：<c>report-server-soft-fail {exceptionType}: {message}</c>。</summary>
    public static string BuildReportServerSoftFailLog(string exceptionType, string message)
    {
        return string.Create(CultureInfo.InvariantCulture, $"report-server-soft-fail {exceptionType}: {message}");
    }

    /// <summary>工厂：<c>account-manage-open {targetTab} {exceptionType}: {message}</c>。</summary>
    public static string BuildAccountManageOpenFailLog(string targetTab, string exceptionType, string message)
    {
        // Here targetTab sits before the exception type, so tab "deals" appears between the prefix
        // and the exception type and message.
        return string.Create(CultureInfo.InvariantCulture, $"account-manage-open {targetTab} {exceptionType}: {message}");
    }

    /// <summary>工厂：<c>guzhi-on-open-soft-fail {exceptionType}: {message}</c>。</summary>
    public static string BuildGuzhiOnOpenSoftFailLog(string exceptionType, string message)
    {
        return string.Create(CultureInfo.InvariantCulture, $"guzhi-on-open-soft-fail {exceptionType}: {message}");
    }

    /// <summary>工厂：<c>guzhi-nav-meta-soft-fail {exceptionType}: {message}</c>。</summary>
    public static string BuildGuzhiNavMetaSoftFailLog(string exceptionType, string message)
    {
        return string.Create(CultureInfo.InvariantCulture, $"guzhi-nav-meta-soft-fail {exceptionType}: {message}");
    }

    /// <summary>工厂：<c>refresh-remote-status keep-session {reason} optsUser={optsUser} curUser={curUser}</c>。</summary>
    public static string BuildRefreshRemoteStatusBlockedLog(string reason, string optsUser, string curUser)
    {
        // Places optsUser and curUser in one line, each under its own key, after the reason.
        return string.Create(CultureInfo.InvariantCulture, $"refresh-remote-status keep-session {reason} optsUser={optsUser} curUser={curUser}");
    }

    /// <summary>工厂：<c>state-overlay attach skipped: anchor={anchorType} parent={parentType} (expected Grid)</c>。</summary>
    public static string BuildStateOverlayAttachSkippedParentLog(string anchorType, string parentType)
    {
        // The trailing "(expected Grid)" is fixed text, written whatever parentType is passed.
        return string.Create(CultureInfo.InvariantCulture, $"state-overlay attach skipped: anchor={anchorType} parent={parentType} (expected Grid)");
    }
}
