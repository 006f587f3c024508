/*
 * Builds the Chinese status texts for the account assets page and the account report page. It
 * supplies fixed lines for the relogin, busy, anonymous and missing-fund-code states, plus
 * formatters for refresh failures and successes. Each text comes from UiMessages.Get with a
 * message key and a literal default, and many formatters splice in pieces from
 * AccountRemoteFailureCopyPresenter. Hint texts are whole sentences ending in '。'. Mid-status
 * texts start with a page lead and have no closing stop of their own. Every report failure text
 * also says the page fell back to local activity.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class AccountPageCopyPresenter
{
    /// <summary>
    /// Each property is expression-bodied, so every read calls UiMessages.Get again and nothing is
    /// cached. The lead strings end in a full-width colon, so callers append the rest directly, as
    /// in AssetsPageLead + reason.
    /// </summary>
    public static string AssetsPageLead => UiMessages.Get("AcctPageAssetsPageLead", "资产页：");
    public static string ReportPageLead => UiMessages.Get("AcctPageReportPageLead", "账户报表：");
    public static string AssetsReloginHint => UiMessages.Get("AcctPageAssetsReloginHint", "登录态已失效，请在账号中心重新登录后刷新资产页。");
    public static string ReportReloginHint => UiMessages.Get("AcctPageReportReloginHint", "登录态已失效，请在账号中心重新登录后刷新账户报表。");
    public static string AssetsBusyMid => UiMessages.Get("AcctPageAssetsBusyMid", "资产页：正在刷新，请稍候");
    public static string ReportBusyMid => UiMessages.Get("AcctPageReportBusyMid", "账户报表：正在刷新，请稍候");
    public static string AssetsAnonymousHint => UiMessages.Get("AcctPageAssetsAnonymousHint", "当前为匿名访问，未加载远端账户快照。");
    public static string AssetsAnonymousMid => UiMessages.Get("AcctPageAssetsAnonymousMid", "资产页：当前为匿名访问，未加载远端账户快照");
    public static string ReportAnonymousHint => UiMessages.Get("AcctPageReportAnonymousHint", "当前为匿名访问，未加载远端统计。");
    public static string ReportAnonymousMid => UiMessages.Get("AcctPageReportAnonymousMid", "账户报表：当前为匿名访问，未加载远端统计");
    public static string AssetsMissingPositionFundCode => UiMessages.Get("AcctPageAssetsMissingPositionFundCode", "资产页：该持仓项缺少基金代码，无法打开详情");
    public static string ReportMissingTimelineFundCode => UiMessages.Get("AcctPageReportMissingTimelineFundCode", "账户报表：该条时间线缺少基金代码，无法打开详情");
    /// <summary>
    /// FallbackLocalActivity is spliced into every report failure text except
    /// FormatReportMidUnknown, which uses the summary variant below.
    /// </summary>
    public static string FallbackLocalActivity => UiMessages.Get("AcctPageFallbackLocalActivity", "已回退本地活动");
    public static string FallbackLocalActivitySummary => UiMessages.Get("AcctPageFallbackLocalActivitySummary", "已回退本地活动汇总");

    /// <summary>
    /// The hint formatters fill a keyed template by position. All inserted arguments are already
    /// strings, so CultureInfo.InvariantCulture does not change the inserted text.
    /// </summary>
    public static string FormatAssetsSnapshotRefreshTimeout()
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AcctPageFormatAssetsSnapshotRefreshTimeout", "账户快照刷新超时，{0}。"),
            AccountRemoteFailureCopyPresenter.TailCheckNetwork);
    }

    public static string FormatAssetsSnapshotRefreshNetwork()
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AcctPageFormatAssetsSnapshotRefreshNetwork", "账户快照刷新失败：{0}，{1}。"),
            AccountRemoteFailureCopyPresenter.ReasonNetwork,
            AccountRemoteFailureCopyPresenter.RecoveryNetwork);
    }

    public static string FormatAssetsSnapshotTooMany()
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AcctPageFormatAssetsSnapshotTooMany", "账户快照{0}，{1}。"),
            AccountRemoteFailureCopyPresenter.ReasonTooMany,
            AccountRemoteFailureCopyPresenter.RecoveryTooMany);
    }

    /// <summary>
    /// The assets server hint shows the server-unavailable tail with the caller's reason in
    /// full-width brackets. The matching mid text, FormatAssetsMidServer, gets only a trace suffix
    /// instead of the reason.
    /// </summary>
    public static string FormatAssetsSnapshotServer(string reason)
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AcctPageFormatAssetsSnapshotServer", "账户快照{0}（{1}），请稍后刷新并关注 trace_id。"),
            AccountRemoteFailureCopyPresenter.TailServerUnavailable,
            reason);
    }

    /// <summary>
    /// This is the fallback for kinds without a dedicated text, and reason and recovery come
    /// straight from the caller. With reason R and recovery Q, the default template gives
    /// 账户快照刷新失败：R，Q。
    /// </summary>
    public static string FormatAssetsSnapshotUnknown(string reason, string recovery)
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AcctPageFormatAssetsSnapshotUnknown", "账户快照刷新失败：{0}，{1}。"),
            reason,
            recovery);
    }

    /// <summary>
    /// Among the assets mid texts, only timeout goes through a keyed template. The network,
    /// too-many and unknown mid texts below are joined with a hard-coded full-width comma, so
    /// UiMessages can change their pieces but not the joining.
    /// </summary>
    public static string FormatAssetsMidTimeout()
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AcctPageFormatAssetsMidTimeout", "{0}刷新超时，{1}"),
            AssetsPageLead,
            AccountRemoteFailureCopyPresenter.TailCheckNetwork);
    }

    public static string FormatAssetsMidNetwork()
        => AssetsPageLead + AccountRemoteFailureCopyPresenter.ReasonNetwork + "，" + AccountRemoteFailureCopyPresenter.RecoveryNetwork;

    public static string FormatAssetsMidTooMany()
        => AssetsPageLead + AccountRemoteFailureCopyPresenter.ReasonTooMany + "，" + AccountRemoteFailureCopyPresenter.RecoveryTooMany;

    /// <summary>
    /// traceSuffix is appended right after the server recovery text with no separator, so any
    /// spacing or brackets must already be part of the suffix.
    /// </summary>
    public static string FormatAssetsMidServer(string traceSuffix)
        => AssetsPageLead + AccountRemoteFailureCopyPresenter.RecoveryServer + traceSuffix;

    public static string FormatAssetsMidUnknown(string reason, string recovery)
        => AssetsPageLead + reason + "，" + recovery;

    /// <summary>
    /// Report failure hints have one more slot than the matching assets hints, and
    /// FallbackLocalActivity fills it. With the defaults, a timeout reads
    /// 账户报表刷新超时，已回退本地活动，&lt;check-network tail&gt;。
    /// </summary>
    public static string FormatReportRefreshTimeout()
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AcctPageFormatReportRefreshTimeout", "账户报表刷新超时，{0}，{1}。"),
            FallbackLocalActivity,
            AccountRemoteFailureCopyPresenter.TailCheckNetwork);
    }

    public static string FormatReportRefreshNetwork()
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AcctPageFormatReportRefreshNetwork", "账户报表刷新失败：{0}，{1}，{2}。"),
            AccountRemoteFailureCopyPresenter.ReasonNetwork,
            FallbackLocalActivity,
            AccountRemoteFailureCopyPresenter.RecoveryNetwork);
    }

    public static string FormatReportRefreshTooMany()
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AcctPageFormatReportRefreshTooMany", "账户报表{0}，{1}，{2}。"),
            AccountRemoteFailureCopyPresenter.ReasonTooMany,
            FallbackLocalActivity,
            AccountRemoteFailureCopyPresenter.RecoveryTooMany);
    }

    /// <summary>
    /// This hint pairs the server-unavailable tail and the reason with the generic unknown recovery
    /// text, not a server-specific one.
    /// </summary>
    public static string FormatReportRefreshServer(string reason)
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AcctPageFormatReportRefreshServer", "账户报表{0}（{1}），{2}，{3}。"),
            AccountRemoteFailureCopyPresenter.TailServerUnavailable,
            reason,
            FallbackLocalActivity,
            AccountRemoteFailureCopyPresenter.RecoveryUnknown);
    }

    public static string FormatReportRefreshUnknown(string reason, string recovery)
    {
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AcctPageFormatReportRefreshUnknown", "远端统计刷新失败：{0}，{1}（{2}）。"),
            reason,
            FallbackLocalActivity,
            recovery);
    }

    public static string FormatReportMidTimeout()
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AcctPageFormatReportMidTimeout", "{0}刷新超时，{1}，{2}"),
            ReportPageLead,
            FallbackLocalActivity,
            AccountRemoteFailureCopyPresenter.TailCheckNetwork);

    public static string FormatReportMidNetwork()
        => ReportPageLead + AccountRemoteFailureCopyPresenter.ReasonNetwork + "，" + FallbackLocalActivity + "，" + AccountRemoteFailureCopyPresenter.RecoveryNetwork;

    public static string FormatReportMidTooMany()
        => ReportPageLead + AccountRemoteFailureCopyPresenter.ReasonTooMany + "，" + FallbackLocalActivity + "，" + AccountRemoteFailureCopyPresenter.RecoveryTooMany;

    public static string FormatReportMidServer(string traceSuffix)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AcctPageFormatReportMidServer", "{0}{1}，{2}，{3}{4}"),
            ReportPageLead,
            AccountRemoteFailureCopyPresenter.TailServerUnavailable,
            FallbackLocalActivity,
            AccountRemoteFailureCopyPresenter.RecoveryUnknown,
            traceSuffix);

    /// <summary>
    /// Recovery goes in full-width brackets after the summary fallback. With the default texts,
    /// reason R and recovery Q give 账户报表：R，已回退本地活动汇总（Q）.
    /// </summary>
    public static string FormatReportMidUnknown(string reason, string recovery)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AcctPageFormatReportMidUnknown", "{0}{1}，{2}（{3}）"),
            ReportPageLead,
            reason,
            FallbackLocalActivitySummary,
            recovery);

    /// <summary>
    /// versionPart and traceSuffix sit back to back inside the brackets. After normalization in
    /// AccountPageRefreshTextHelper, a blank version and no suffix give 账户快照已刷新（-）。
    /// </summary>
    public static string FormatAssetsSuccessHint(string versionPart, string traceSuffix)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AcctPageFormatAssetsSuccessHint", "账户快照已刷新（{0}{1}）。"),
            versionPart,
            traceSuffix);

    public static string FormatAssetsSuccessMid(string versionPart, string traceSuffix)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AcctPageFormatAssetsSuccessMid", "{0}账户快照已刷新（{1}{2}）"),
            AssetsPageLead,
            versionPart,
            traceSuffix);

    /// <summary>
    /// AccountPageRefreshTextHelper turns a blank transaction id into '-' before calling, so the id
    /// slot is never empty.
    /// </summary>
    public static string FormatAssetsMissingTransactionFundCode(string transactionId)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AcctPageFormatAssetsMissingTransactionFundCode", "{0}流水 {1} 缺少基金代码，无法打开详情"),
            AssetsPageLead,
            transactionId);

    /// <summary>
    /// Dates go in as given, and tradeCount is converted to text before formatting. For start A,
    /// end B, 3 trades and an empty suffix, the default gives 报表已刷新 A ~ B（交易 3 笔）。
    /// </summary>
    public static string FormatReportSuccessHint(
        string startDate,
        string endDate,
        int tradeCount,
        string traceSuffix)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AcctPageFormatReportSuccessHint", "报表已刷新 {0} ~ {1}（交易 {2} 笔{3}）。"),
            startDate,
            endDate,
            tradeCount.ToString(),
            traceSuffix);

    public static string FormatReportSuccessMid(
        string startDate,
        string endDate,
        int tradeCount,
        string traceSuffix)
        => string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AcctPageFormatReportSuccessMid", "{0}已刷新 {1} ~ {2}（交易 {3} 笔{4}）"),
            ReportPageLead,
            startDate,
            endDate,
            tradeCount.ToString(),
            traceSuffix);
}
