/*
 * Supplies the account status panel's user-facing text. Each property looks up a localized string
 * by key through UiMessages.Get, passing a built-in Chinese default. The Format methods pass such
 * a template to string.Format with the current culture. Properties are expression-bodied, so they
 * are looked up again on every read and nothing is cached here. FormatLoadFailedDetail and
 * ResolveSessionLabel reuse the plain properties, so their texts match the standalone strings.
 * Templates use positional placeholders, so a localized value must keep the same {0}, {1} and {2}
 * slots as its default, or string.Format throws.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// The Format methods insert caller text as given. string.Format renders a null argument as an
/// empty string; for example, PageRefreshing(null) yields just 数据刷新中，请稍候。 with the default
/// template. FormatLoadFailedDetail is the only method that trims or checks its argument.
/// </summary>
public static class AccountStatusCopyPresenter
{
    // uiKeysLocalized: AccountStatusSnapshotLoaded
    public static string SnapshotLoaded => UiMessages.Get("AccountStatusSnapshotLoaded", "真实账户快照已加载，数据来源于服务端权威接口。");

    // uiKeysLocalized: AccountStatusSnapshotMissing
    public static string SnapshotMissing => UiMessages.Get("AccountStatusSnapshotMissing", "尚未加载到真实账户快照，当前可继续使用账号中心与基金详情。");

    // uiKeysLocalized: AccountStatusReportFromServer
    public static string ReportFromServer => UiMessages.Get("AccountStatusReportFromServer", "当前报表来自服务端权威接口，时间线优先展示远端统计流水。");

    // uiKeysLocalized: AccountStatusNoLocalActivity
    public static string NoLocalActivity => UiMessages.Get("AccountStatusNoLocalActivity", "当前还没有可汇总的本地活动，可先打开基金详情或加入默认自选。");

    // uiKeysLocalized: AccountStatusRefreshInProgress
    public static string RefreshInProgress => UiMessages.Get("AccountStatusRefreshInProgress", "最近刷新：进行中...");

    // uiKeysLocalized: AccountStatusRefreshDoneUnknownTime
    public static string RefreshDoneUnknownTime => UiMessages.Get("AccountStatusRefreshDoneUnknownTime", "最近刷新：已完成（时间未知）");

    // uiKeysLocalized: AccountStatusRefreshNever
    public static string RefreshNever => UiMessages.Get("AccountStatusRefreshNever", "最近刷新：尚未执行");

    // uiKeysLocalized: AccountStatusRealtimeModeUnset
    public static string RealtimeModeUnset => UiMessages.Get("AccountStatusRealtimeModeUnset", "实时模式：未设置");

    // uiKeysLocalized: AccountStatusLoggedIn
    public static string LoggedIn => UiMessages.Get("AccountStatusLoggedIn", "已登录");

    // uiKeysLocalized: AccountStatusAnonymousAccess
    public static string AnonymousAccess => UiMessages.Get("AccountStatusAnonymousAccess", "匿名访问");

    // uiKeysLocalized: AccountStatusNotLoggedIn
    public static string NotLoggedIn => UiMessages.Get("AccountStatusNotLoggedIn", "未登录");

    // uiKeysLocalized: AccountStatusAccountSynced
    public static string AccountSynced => UiMessages.Get("AccountStatusAccountSynced", "账号状态已同步。");

    // uiKeysLocalized: AccountStatusAnonymousContinue
    public static string AnonymousContinue => UiMessages.Get("AccountStatusAnonymousContinue", "当前为匿名访问，可继续查看首屏和基金详情。");

    // uiKeysLocalized: AccountStatusRecentOpsEmpty
    public static string RecentOpsEmpty => UiMessages.Get("AccountStatusRecentOpsEmpty", "最近操作：尚无记录");

    // uiKeysLocalized: AccountStatusRetryLastFailed
    public static string RetryLastFailed => UiMessages.Get("AccountStatusRetryLastFailed", "重试上一次失败操作");

    // uiKeysLocalized: AccountStatusLoadFailed
    public static string LoadFailed => UiMessages.Get("AccountStatusLoadFailed", "加载失败");

    // uiKeysLocalized: AccountStatusLoadFailedRetry
    public static string LoadFailedRetry => UiMessages.Get("AccountStatusLoadFailedRetry", "加载失败，请稍后重试。");

    // uiKeysLocalized: AccountStatusRetryAction
    public static string RetryAction => UiMessages.Get("AccountStatusRetryAction", "重试");

    // uiKeysLocalized: AccountStatusSummaryRowLabel
    public static string SummaryRowLabel => UiMessages.Get("AccountStatusSummaryRowLabel", "汇总");

    // uiKeysLocalized: AccountStatusRecentRefreshLead
    public static string RecentRefreshLead => UiMessages.Get("AccountStatusRecentRefreshLead", "最近刷新：");

    // uiKeysLocalized: AccountStatusRecentRefreshLocalStatsLead
    public static string RecentRefreshLocalStatsLead => UiMessages.Get("AccountStatusRecentRefreshLocalStatsLead", "最近刷新：本机统计 ");

    // uiKeysLocalized: AccountStatusReportFallbackLocalActivity
    public static string ReportFallbackLocalActivity => UiMessages.Get("AccountStatusReportFallbackLocalActivity", "当前报表已回退到本地活动汇总，可继续刷新服务端统计。");

    // uiKeysLocalized: AccountStatusGuzhiNotFetched
    public static string GuzhiNotFetched => UiMessages.Get("AccountStatusGuzhiNotFetched", "估值：未拉取");

    // uiKeysLocalized: AccountStatusGuzhiStatusLead
    public static string GuzhiStatusLead => UiMessages.Get("AccountStatusGuzhiStatusLead", "估值：");

    /// <summary>「加载失败：…」；<paramref name="detail"/> 为空时回落「加载失败，请稍后重试。」。</summary>
    public static string FormatLoadFailedDetail(string detail)
    {
        // Null and whitespace-only details both collapse to an empty string, so a caller can pass
        // a possibly missing message straight in. Leading and trailing spaces are removed before
        // display.
        var d = detail?.Trim() ?? string.Empty;
        // An empty detail would leave the default template ending in a bare colon, so the generic
        // retry sentence is returned instead. For example, a detail of "  " yields
        // LoadFailedRetry.
        if (d.Length == 0) return LoadFailedRetry;
        // The trimmed detail fills the template's single slot. For example, " timeout " becomes
        // 加载失败：timeout with the default text.
        return string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountStatusLoadFailedDetail", "加载失败：{0}"), d);
    }

    /// <summary>「{title}数据刷新中，请稍候。」用于远端报表/诊断等空 view 分支。</summary>
    public static string PageRefreshing(string pageTitle) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountStatusPageRefreshing", "{0}数据刷新中，请稍候。"), pageTitle);

    /// <summary>「{title}已用本机 accounts.json（与概况同源）。」</summary>
    public static string PageUsedLocalAccountsJson(string pageTitle) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountStatusPageUsedLocalAccountsJson", "{0}已用本机 accounts.json（与概况同源）。"), pageTitle);

    /// <summary>「{title}已按截至日回放本机 accounts.json（对齐 ACCOUNT_HIS_VIEW）。」</summary>
    public static string PageHistoryReplayLocalAccountsJson(string pageTitle) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountStatusPageHistoryReplayLocalAccountsJson", "{0}已按截至日回放本机 accounts.json（对齐 ACCOUNT_HIS_VIEW）。"), pageTitle);

    /// <summary>「最近刷新：{stamp}」</summary>
    public static string FormatRecentRefreshAt(string stamp) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountStatusRecentRefreshAt", "最近刷新：{0}"), stamp);

    /// <summary>「最近刷新：本机统计 {stamp}」</summary>
    public static string FormatRecentRefreshLocalStats(string stamp) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountStatusRecentRefreshLocalStats", "最近刷新：本机统计 {0}"), stamp);

    /// <summary>「{title}已合并本机持仓与估值报表（dataver={ver}）。」</summary>
    public static string PageMergedHoldingsGuzhi(string pageTitle, string dataVer) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountStatusPageMergedHoldingsGuzhi", "{0}已合并本机持仓与估值报表（dataver={1}）。"), pageTitle, dataVer);

    /// <summary>「{title}已用本机持仓；估值快照尚未就绪，可刷新重试。」</summary>
    public static string PageLocalHoldingsGuzhiPending(string pageTitle) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountStatusPageLocalHoldingsGuzhiPending", "{0}已用本机持仓；估值快照尚未就绪，可刷新重试。"), pageTitle);

    /// <summary>「{title}已生成 {n} 条结论（{risk}）。」</summary>
    public static string FormatPageDiagnosisConclusions(string pageTitle, int count, string riskDisplayName) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountStatusPageDiagnosisConclusions", "{0}已生成 {1} 条结论（{2}）。"), pageTitle, count, riskDisplayName);

    /// <summary>「估值：{date} {time}  dataver={ver}」</summary>
    public static string FormatGuzhiStatus(string dateText, string timeText, string dataVer) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountStatusGuzhiStatus", "估值：{0} {1}  dataver={2}"), dateText, timeText, dataVer);

    /// <summary>
    /// A logged-in user always gets LoggedIn. Otherwise the optional flag chooses between
    /// AnonymousAccess (when false, the default) and NotLoggedIn. For example, (false, true) yields
    /// 未登录 with the default texts.
    /// </summary>
    public static string ResolveSessionLabel(bool isLoggedIn, bool anonymousAsNotLoggedIn = false) =>
        isLoggedIn
            ? LoggedIn
            : anonymousAsNotLoggedIn
            ? NotLoggedIn
            : AnonymousAccess;
}
