/*
 * Supplies the user-facing text for the main window's account refresh, cloud sync, account
 * management, fund board copy actions and board scroll rail. Each property or Format method asks
 * UiMessages.Get for a keyed template and passes a built-in fallback, and the Format methods fill
 * its placeholders with string.Format. Most use the current culture; the rail row text uses the
 * invariant culture. Many composites are built from other keyed pieces: prefixes, a shared suffix,
 * RecentRefreshPrefix from AccountRefreshStatusCopyPresenter, and favorite labels from
 * MainChromeDefinitionCopyPresenter. An override of one piece therefore reaches every composite
 * that uses it. Nothing is cached or stored here, and the board helpers also normalize codes and
 * build tab-separated clipboard rows.
 */
using System;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// All texts come from UiMessages.Get(key, fallback), where the second argument is the built-in
/// Chinese wording. Every property is expression-bodied, so the lookup runs again on each read and
/// a changed override shows up without restarting. Keys must stay stable, because renaming one
/// silently drops any localized override back to the fallback.
/// </summary>
public static class MainWindowAccountRefreshCopyPresenter
{
    /// <summary>
    /// A plain confirmation label with no placeholders. It is kept apart from DeleteConfirmPrimary,
    /// so a generic confirm button and the delete dialog's button can be worded differently.
    /// </summary>
    public static string Confirm => UiMessages.Get(
        "AccountRefreshConfirm",
        "确定");

    public static string DeleteConfirmTitle => UiMessages.Get(
        "AccountRefreshDeleteConfirmTitle",
        "删除账户");

    public static string DeleteConfirmPrimary => UiMessages.Get(
        "AccountRefreshDeleteConfirmPrimary",
        "删除");

    public static string DeleteConfirmCancel => UiMessages.Get(
        "AccountRefreshDeleteConfirmCancel",
        "取消");

    /// <summary>
    /// A fixed phrase with no placeholder. It can be given to FormatDeleteConfirmBody or similar
    /// formatters in place of an account name, and it lands inside their corner quotes like any
    /// other name.
    /// </summary>
    public static string DeleteConfirmFallbackName => UiMessages.Get(
        "AccountRefreshDeleteConfirmFallbackName",
        "该账户");

    public static string Create => UiMessages.Get(
        "AccountRefreshCreate",
        "创建");

    public static string SwitchVerb => UiMessages.Get(
        "AccountRefreshSwitchVerb",
        "切换");

    public static string NewAccount => UiMessages.Get(
        "AccountRefreshNewAccount",
        "新建账户");

    public static string AccountNameHeader => UiMessages.Get(
        "AccountRefreshAccountNameHeader",
        "账户名称");

    /// <summary>
    /// The placeholder wording embeds the same sample as AccountNameSample, but the two come from
    /// separate keys and are not linked in code.
    /// </summary>
    public static string AccountNamePlaceholder => UiMessages.Get(
        "AccountRefreshAccountNamePlaceholder",
        "例如 账户2");

    /// <summary>
    /// This sample differs from the placeholder text, which wraps it with a leading example word;
    /// keep the two consistent if either changes.
    /// </summary>
    public static string AccountNameSample => UiMessages.Get(
        "AccountRefreshAccountNameSample",
        "账户2");

    /// <summary>
    /// This is the substitute for a null error in FormatSwitchFailed, FormatCommandFailed,
    /// FormatSetDefaultFailed, FormatDeleteFailed and FormatCreateFailed. Only null is replaced, so
    /// an empty error string yields a message that ends right after the colon.
    /// </summary>
    public static string UnknownError => UiMessages.Get(
        "AccountRefreshUnknownError",
        "未知错误");

    /// <summary>
    /// LiquidityOn and LiquidityOff are not shown alone here. FormatLiquidityToggled picks one from
    /// its bool and drops it into the {0} slot right after its lead-in, with no separator.
    /// </summary>
    public static string LiquidityOn => UiMessages.Get(
        "AccountRefreshLiquidityOn",
        "开启");

    public static string LiquidityOff => UiMessages.Get(
        "AccountRefreshLiquidityOff",
        "关闭");

    public static string SwitchNeedLogin => UiMessages.Get(
        "AccountRefreshSwitchNeedLogin",
        "切换账户：请先登录。");

    public static string SwitchNoLocalAccount => UiMessages.Get(
        "AccountRefreshSwitchNoLocalAccount",
        "切换账户：本机尚无账户。");

    /// <summary>
    /// Separate from ReportRefreshing, so the overview area and the report area can show different
    /// in-progress wording.
    /// </summary>
    public static string OverviewRefreshing => UiMessages.Get(
        "AccountRefreshOverviewRefreshing",
        "账户概况刷新中…");

    public static string OverviewHintLogin => UiMessages.Get(
        "AccountRefreshOverviewHintLogin",
        "请先登录后同步账户概况。");

    public static string OverviewRecentNotLoggedIn => UiMessages.Get(
        "AccountRefreshOverviewRecentNotLoggedIn",
        "最近刷新：未登录");

    public static string OverviewMidNotLoggedIn => UiMessages.Get(
        "AccountRefreshOverviewMidNotLoggedIn",
        "账户概况：未登录");

    public static string OverviewRecentRunning => UiMessages.Get(
        "AccountRefreshOverviewRecentRunning",
        "最近刷新：进行中...");

    public static string OverviewRefreshedLocal => UiMessages.Get(
        "AccountRefreshOverviewRefreshedLocal",
        "账户概况已用本机数据刷新");

    public static string OverviewRefreshed => UiMessages.Get(
        "AccountRefreshOverviewRefreshed",
        "账户概况已刷新");

    public static string OverviewRecentFailed => UiMessages.Get(
        "AccountRefreshOverviewRecentFailed",
        "最近刷新：失败");

    /// <summary>
    /// The file names AccountData.dat and accounts.json are literal text in this and several later
    /// fallbacks. Renaming either file elsewhere leaves these messages unchanged unless they are
    /// edited too.
    /// </summary>
    public static string DetectedLegacyDat => UiMessages.Get(
        "AccountRefreshDetectedLegacyDat",
        "检测到旧 AccountData.dat，请勾选「保存密码」后重新登录，以一次性迁移到 accounts.json。");

    public static string LocalAccountNotReady => UiMessages.Get(
        "AccountRefreshLocalAccountNotReady",
        "本机账户尚未就绪。");

    /// <summary>
    /// Shown while the cloud bootstrap runs. The two ways it can end are worded by
    /// FormatCloudBootstrapIncomplete and FormatCloudBootstrapException.
    /// </summary>
    public static string CloudBootstrapRunning => UiMessages.Get(
        "AccountRefreshCloudBootstrapRunning",
        "本机尚无账户文件，正在从云端灌入…");

    /// <summary>
    /// Kept as its own key so FormatCloudBootstrapIncomplete can place it through the composite
    /// template.
    /// </summary>
    public static string CloudBootstrapIncompletePrefix => UiMessages.Get(
        "AccountRefreshCloudBootstrapIncompletePrefix",
        "云端灌入未完成：");

    /// <summary>
    /// Shared suffix for both cloud bootstrap failure texts.
    /// </summary>
    public static string CloudBootstrapContinueLocal => UiMessages.Get(
        "AccountRefreshCloudBootstrapContinueLocal",
        "（仍可继续本机新建）");

    /// <summary>
    /// Used only as the {0} argument of FormatCloudBootstrapException, and paired there with the
    /// shared continue-locally suffix.
    /// </summary>
    public static string CloudBootstrapExceptionPrefix => UiMessages.Get(
        "AccountRefreshCloudBootstrapExceptionPrefix",
        "云端灌入异常：");

    /// <summary>
    /// The Recent* texts form a family of one-line "last refresh" states. This one and
    /// RecentDoneNoLocalAccounts both cover the case with no accounts.json, and differ in whether a
    /// migration or bootstrap hint is offered.
    /// </summary>
    public static string RecentNoLocalAccountsNeedMigrate => UiMessages.Get(
        "AccountRefreshRecentNoLocalAccountsNeedMigrate",
        "最近刷新：无本机 accounts.json（有旧 .dat 时请勾选「保存密码」迁移；否则可云端灌入）");

    public static string RecentDoneNoLocalAccounts => UiMessages.Get(
        "AccountRefreshRecentDoneNoLocalAccounts",
        "最近刷新：已完成（无本机 accounts.json）");

    /// <summary>
    /// MissReportNeedMigrate and MissReportAndLocal both report a missing server report. The first
    /// points to the legacy file migration, and the second also states that no local accounts.json
    /// exists.
    /// </summary>
    public static string MissReportNeedMigrate => UiMessages.Get(
        "AccountRefreshMissReportNeedMigrate",
        "未找到服务端报表；若仍有旧 AccountData.dat，请勾选「保存密码」后重新登录以迁移。");

    public static string MissReportAndLocal => UiMessages.Get(
        "AccountRefreshMissReportAndLocal",
        "未找到服务端报表，也未找到本机 accounts.json。");

    /// <summary>
    /// These parenthesized source labels carry their own full-width brackets. A caller can append
    /// them straight after a value without adding punctuation.
    /// </summary>
    public static string SourceLocalHistHoldings => UiMessages.Get(
        "AccountRefreshSourceLocalHistHoldings",
        "（本机历史持仓）");

    public static string SourceLocalAccountsJson => UiMessages.Get(
        "AccountRefreshSourceLocalAccountsJson",
        "（本机 accounts.json）");

    public static string ReportRefreshing => UiMessages.Get(
        "AccountRefreshReportRefreshing",
        "刷新中…");

    /// <summary>
    /// Used when no more specific kicked-session text is supplied; the wording is a fallback, not a
    /// server message.
    /// </summary>
    public static string SessionKickedDefault => UiMessages.Get(
        "AccountRefreshSessionKickedDefault",
        "账号已在其他设备登录，请重新登录");

    /// <summary>
    /// The four SyncHint texts are full-width parenthesized clauses. They fit the trailing {1} slot
    /// of FormatRiskTypeSet and FormatLiquidityToggled, which has no separator before it.
    /// </summary>
    public static string SyncHintSavedLocalLogin => UiMessages.Get(
        "AccountRefreshSyncHintSavedLocalLogin",
        "（已存本机，登录后同步云端）");

    public static string SyncHintSavedLocalRisk => UiMessages.Get(
        "AccountRefreshSyncHintSavedLocalRisk",
        "（已存本机，选择风险档后同步云端）");

    public static string SyncHintCloudEchoEmpty => UiMessages.Get(
        "AccountRefreshSyncHintCloudEchoEmpty",
        "（已存本机，云端回显为空）");

    public static string SyncHintCloudSyncFailed => UiMessages.Get(
        "AccountRefreshSyncHintCloudSyncFailed",
        "（已存本机，云端同步失败）");

    /// <summary>
    /// Starts with a full-width semicolon because it is appended to a preceding status sentence;
    /// the caller adds the error text after the colon.
    /// </summary>
    public static string RiskPrefNotSavedLocalPrefix => UiMessages.Get(
        "AccountRefreshRiskPrefNotSavedLocalPrefix",
        "；风险偏好未存本机：");

    /// <summary>
    /// Same appended-clause form as RiskPrefNotSavedLocalPrefix.
    /// </summary>
    public static string LiquidityNotSavedLocalPrefix => UiMessages.Get(
        "AccountRefreshLiquidityNotSavedLocalPrefix",
        "；随时取现未存本机：");

    /// <summary>
    /// The NoLocalLedger and NoCustomer texts name the setting before the colon, so risk type and
    /// liquidity failures can be told apart in a shared status line.
    /// </summary>
    public static string RiskTypeNoLocalLedger => UiMessages.Get(
        "AccountRefreshRiskTypeNoLocalLedger",
        "风险类型：未找到本机客户账本");

    public static string RiskTypeNoCustomer => UiMessages.Get(
        "AccountRefreshRiskTypeNoCustomer",
        "风险类型：无可用客户");

    /// <summary>
    /// Has a trailing colon and is filled by FormatRiskTypeSaveFailed. RiskTypeSaveFailed, just
    /// below, is the version without a colon, for when there is no error text to append.
    /// </summary>
    public static string RiskTypeSaveFailedPrefix => UiMessages.Get(
        "AccountRefreshRiskTypeSaveFailedPrefix",
        "风险类型保存失败：");

    public static string RiskTypeSaveFailed => UiMessages.Get(
        "AccountRefreshRiskTypeSaveFailed",
        "风险类型保存失败");

    public static string LiquidityNoLocalLedger => UiMessages.Get(
        "AccountRefreshLiquidityNoLocalLedger",
        "随时取现：未找到本机客户账本");

    public static string LiquidityNoCustomer => UiMessages.Get(
        "AccountRefreshLiquidityNoCustomer",
        "随时取现：无可用客户");

    /// <summary>
    /// Same prefix and plain pairing as the risk type texts. The prefix feeds
    /// FormatLiquiditySaveFailed, and LiquiditySaveFailed stands alone.
    /// </summary>
    public static string LiquiditySaveFailedPrefix => UiMessages.Get(
        "AccountRefreshLiquiditySaveFailedPrefix",
        "随时取现保存失败：");

    public static string LiquiditySaveFailed => UiMessages.Get(
        "AccountRefreshLiquiditySaveFailed",
        "随时取现保存失败");

    public static string LiquidityPrefUpdated => UiMessages.Get(
        "AccountRefreshLiquidityPrefUpdated",
        "随时取现偏好已更新");

    /// <summary>
    /// Three guard messages for starting a cloud sync: no login, no access token, or a sync already
    /// in progress. Each is a complete sentence with no placeholder.
    /// </summary>
    public static string SyncNeedLogin => UiMessages.Get(
        "AccountRefreshSyncNeedLogin",
        "请先登录后再同步账户。");

    public static string SyncMissingToken => UiMessages.Get(
        "AccountRefreshSyncMissingToken",
        "缺少访问令牌，无法云同步。");

    public static string SyncAlreadyRunning => UiMessages.Get(
        "AccountRefreshSyncAlreadyRunning",
        "已有同步任务正在进行中，请稍候。");

    /// <summary>
    /// Bar texts carry the "account cloud sync ·" lead-in for a compact status bar. Mid texts are
    /// fuller sentences for a middle area, so each outcome can have one form of each.
    /// </summary>
    public static string SyncBarSyncing => UiMessages.Get(
        "AccountRefreshSyncBarSyncing",
        "账户云同步 · 同步中…");

    public static string SyncMidRunning => UiMessages.Get(
        "AccountRefreshSyncMidRunning",
        "正在云同步账户数据…");

    /// <summary>
    /// Consumed by FormatSyncBarFailed, which appends the failure text directly after the colon.
    /// </summary>
    public static string SyncBarFailedPrefix => UiMessages.Get(
        "AccountRefreshSyncBarFailedPrefix",
        "账户云同步 · 失败：");

    /// <summary>
    /// This prefix has no status word of its own, so the success message supplies the outcome.
    /// </summary>
    public static string SyncBarSyncedPrefix => UiMessages.Get(
        "AccountRefreshSyncBarSyncedPrefix",
        "账户云同步 · ");

    /// <summary>
    /// Bar and Mid exception prefixes are separate keys. FormatSyncBarException and
    /// FormatSyncMidException each take one and append the same failMsg.
    /// </summary>
    public static string SyncBarExceptionPrefix => UiMessages.Get(
        "AccountRefreshSyncBarExceptionPrefix",
        "账户云同步 · 异常：");

    public static string SyncMidExceptionPrefix => UiMessages.Get(
        "AccountRefreshSyncMidExceptionPrefix",
        "账户云同步异常：");

    /// <summary>
    /// The mismatch statement and the retry advice are separate keys, so a caller can show them
    /// together or apart.
    /// </summary>
    public static string LoginIdentityMismatch => UiMessages.Get(
        "AccountRefreshLoginIdentityMismatch",
        "登录返回身份与输入用户名不一致。");

    public static string LoginIdentityRetry => UiMessages.Get(
        "AccountRefreshLoginIdentityRetry",
        "请确认用户名后重试。");

    /// <summary>
    /// The account id goes in as an int with the default format. For example, 1234 shows as 1234
    /// with no digit grouping in any culture.
    /// </summary>
    public static string FormatSwitchNotFound(int accountId)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshSwitchNotFound", "切换账户：未找到 AccID={0}。"),
            accountId);
    }

    /// <summary>
    /// The name is inserted as given. A null name formats as empty and leaves the corner quotes
    /// with nothing between them.
    /// </summary>
    public static string FormatAlreadyCurrent(string name)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshAlreadyCurrent", "已是当前账户「{0}」"),
            name);
    }

    /// <summary>
    /// Like the other Failed formatters, this falls back to UnknownError only when error is null,
    /// and the lookup happens at call time.
    /// </summary>
    public static string FormatSwitchFailed(string? error)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshSwitchFailed", "切换账户失败：{0}"),
            error ?? UnknownError);
    }

    public static string FormatSwitchedTo(string name)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshSwitchedTo", "已切换到「{0}」"),
            name);
    }

    /// <summary>
    /// {0} is always RecentRefreshPrefix from another presenter and {1} is the stat date string. An
    /// override template that drops {1} loses the date, and one that refers to {2} makes
    /// string.Format throw a FormatException.
    /// </summary>
    public static string FormatOverviewRecentLocalStats(string statDate)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshOverviewRecentLocalStats", "{0}本机统计 {1}"),
            AccountRefreshStatusCopyPresenter.RecentRefreshPrefix,
            statDate);
    }

    /// <summary>
    /// The fallback "{0}{1}" is pure concatenation of the shared prefix and the timestamp text. The
    /// key exists only so a locale can add wording or separators around them.
    /// </summary>
    public static string FormatOverviewRecentAt(string updatedAt)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshOverviewRecentAt", "{0}{1}"),
            AccountRefreshStatusCopyPresenter.RecentRefreshPrefix,
            updatedAt);
    }

    /// <summary>
    /// FormatOverviewRefreshFailedHint and FormatOverviewRefreshFailedMid carry the same reason.
    /// The Mid form also names the account overview, for an area where the context is not already
    /// shown.
    /// </summary>
    public static string FormatOverviewRefreshFailedHint(string reason)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshOverviewRefreshFailedHint", "概况刷新失败：{0}"),
            reason);
    }

    public static string FormatOverviewRefreshFailedMid(string reason)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshOverviewRefreshFailedMid", "账户概况刷新失败：{0}"),
            reason);
    }

    /// <summary>
    /// The fallback is three plain slots. For example, a message "X" yields
    /// CloudBootstrapIncompletePrefix + "X" + CloudBootstrapContinueLocal, and all three parts are
    /// looked up fresh on each call.
    /// </summary>
    public static string FormatCloudBootstrapIncomplete(string message)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshCloudBootstrapIncomplete", "{0}{1}{2}"),
            CloudBootstrapIncompletePrefix,
            message,
            CloudBootstrapContinueLocal);
    }

    /// <summary>
    /// Same three-slot layout as FormatCloudBootstrapIncomplete, with only the prefix swapped. Both
    /// failure outcomes therefore end with the same continue-locally suffix.
    /// </summary>
    public static string FormatCloudBootstrapException(string message)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshCloudBootstrapException", "{0}{1}{2}"),
            CloudBootstrapExceptionPrefix,
            message,
            CloudBootstrapContinueLocal);
    }

    /// <summary>
    /// The key ends in "Msg" and so differs from the RiskTypeSaveFailed property key. The fallback
    /// simply joins the prefix and the error, and error is not null-checked, so null formats as
    /// empty.
    /// </summary>
    public static string FormatRiskTypeSaveFailed(string error)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshRiskTypeSaveFailedMsg", "{0}{1}"),
            RiskTypeSaveFailedPrefix,
            error);
    }

    /// <summary>
    /// Use this form when a sync hint exists. The hint follows the display value with no separator,
    /// so the hint supplies its own brackets. FormatRiskTypeSetPlain is the form without the
    /// trailing slot.
    /// </summary>
    public static string FormatRiskTypeSet(string display, string syncHint)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshRiskTypeSet", "风险类型已设为 {0}{1}"),
            display,
            syncHint);
    }

    public static string FormatRiskTypeSetPlain(string display)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshRiskTypeSetPlain", "风险类型已设为 {0}"),
            display);
    }

    /// <summary>
    /// Same structure as FormatRiskTypeSaveFailed: a separate "Msg" key whose fallback joins
    /// LiquiditySaveFailedPrefix and the error text.
    /// </summary>
    public static string FormatLiquiditySaveFailed(string error)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshLiquiditySaveFailedMsg", "{0}{1}"),
            LiquiditySaveFailedPrefix,
            error);
    }

    /// <summary>
    /// on = true selects LiquidityOn, and false selects LiquidityOff. The chosen word and the sync
    /// hint are both appended directly, so the hint needs its own brackets.
    /// </summary>
    public static string FormatLiquidityToggled(bool on, string syncHint)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshLiquidityToggled", "随时取现已{0}{1}"),
            on ? LiquidityOn : LiquidityOff,
            syncHint);
    }

    /// <summary>
    /// Both dates are pre-formatted as yyyy-MM-dd under the invariant culture. They are already
    /// strings when string.Format runs, so the current culture does not change them, and any time
    /// of day is dropped. The order of start and stop is not checked.
    /// </summary>
    public static string FormatRangeStatsApplied(DateTime start, DateTime stop)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshRangeStatsApplied", "区间统计：已应用 {0} ~ {1}，正在重算…"),
            start.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture),
            stop.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Joins SyncBarFailedPrefix and failMsg under a "Msg" key, so a locale can reword the join
    /// without touching the prefix.
    /// </summary>
    public static string FormatSyncBarFailed(string failMsg)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshSyncBarFailedMsg", "{0}{1}"),
            SyncBarFailedPrefix,
            failMsg);
    }

    /// <summary>
    /// SyncBarSyncedPrefix ends in a separator with no outcome word, so the whole visible result
    /// comes from message.
    /// </summary>
    public static string FormatSyncBarSynced(string message)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshSyncBarSyncedMsg", "{0}{1}"),
            SyncBarSyncedPrefix,
            message);
    }

    /// <summary>
    /// resolvedNote follows message with no separator. A full-width parenthesized note, such as the
    /// text FormatAutoResolvedConflicts builds, fits there unchanged.
    /// </summary>
    public static string FormatSyncBarSyncedWithNote(string message, string resolvedNote)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshSyncBarSyncedWithNote", "{0}{1}{2}"),
            SyncBarSyncedPrefix,
            message,
            resolvedNote);
    }

    /// <summary>
    /// Bar exception form. FormatSyncMidException, below, builds the same sentence with the Mid
    /// prefix, for the other status area.
    /// </summary>
    public static string FormatSyncBarException(string failMsg)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshSyncBarExceptionMsg", "{0}{1}"),
            SyncBarExceptionPrefix,
            failMsg);
    }

    public static string FormatSyncMidException(string failMsg)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshSyncMidExceptionMsg", "{0}{1}"),
            SyncMidExceptionPrefix,
            failMsg);
    }

    /// <summary>
    /// count is formatted as given with no range check, so 0 or a negative number still produces
    /// the sentence.
    /// </summary>
    public static string FormatAutoResolvedConflicts(int count)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshAutoResolvedConflicts", "（自动解决 {0} 条成交冲突，已保留本机，详见诊断日志）"),
            count);
    }

    /// <summary>
    /// FormatCommandNeedLogin and FormatTargetNeedLogin share the same fallback template but use
    /// different keys, so command and tab messages can be overridden separately.
    /// </summary>
    public static string FormatCommandNeedLogin(string commandLabel)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshCommandNeedLogin", "{0}：请先登录。"),
            commandLabel);
    }

    /// <summary>
    /// The command label is placed straight before the failure word. For example, label "Sync" with
    /// a null error gives "Sync" followed by the failure text and UnknownError.
    /// </summary>
    public static string FormatCommandFailed(string commandLabel, string? error)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshCommandFailed", "{0}失败：{1}"),
            commandLabel,
            error ?? UnknownError);
    }

    /// <summary>
    /// The id is appended directly to the account word with no space. For example, 7 becomes that
    /// word followed by "7".
    /// </summary>
    public static string FormatAccountIdFallback(int accountId)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshAccountIdFallback", "账户{0}"),
            accountId);
    }

    public static string FormatTargetNeedLogin(string targetTab)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshTargetNeedLogin", "{0}：请先登录。"),
            targetTab);
    }

    /// <summary>
    /// Only formats the text. Whether the target tab's UI is ready is decided by the caller.
    /// </summary>
    public static string FormatTargetUiNotReady(string targetTab)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshTargetUiNotReady", "{0}：界面尚未就绪。"),
            targetTab);
    }

    /// <summary>
    /// Falls back to UnknownError only for a null error, like the other Failed formatters.
    /// </summary>
    public static string FormatSetDefaultFailed(string targetTab, string? error)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshSetDefaultFailed", "{0}设默认失败：{1}"),
            targetTab,
            error ?? UnknownError);
    }

    public static string FormatSetDefaultDone(string targetTab, string name)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshSetDefaultDone", "{0}：已设默认「{1}」"),
            targetTab,
            name);
    }

    /// <summary>
    /// FormatModifiedWithHint adds riskHint right after the closing corner quote. FormatModified,
    /// below, is the same sentence without that slot.
    /// </summary>
    public static string FormatModifiedWithHint(string targetTab, string savedName, string riskHint)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshModifiedWithHint", "{0}：已修改「{1}」{2}"),
            targetTab,
            savedName,
            riskHint);
    }

    public static string FormatModified(string targetTab, string savedName)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshModified", "{0}：已修改「{1}」"),
            targetTab,
            savedName);
    }

    /// <summary>
    /// The delete failure follows the same tab-then-failure layout as FormatSetDefaultFailed and
    /// FormatCreateFailed, each with a null-to-UnknownError fallback.
    /// </summary>
    public static string FormatDeleteFailed(string targetTab, string? error)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshDeleteFailed", "{0}删除失败：{1}"),
            targetTab,
            error ?? UnknownError);
    }

    public static string FormatDeleted(string targetTab, string name)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshDeleted", "{0}：已删除「{1}」"),
            targetTab,
            name);
    }

    /// <summary>
    /// The body names the account in corner quotes. The DeleteConfirm* title and button texts are
    /// separate keys so a dialog can use them independently.
    /// </summary>
    public static string FormatDeleteConfirmBody(string name)
    {
        // A null name formats as empty between the corner quotes. FormatDeleteConfirmBody does not
        // substitute DeleteConfirmFallbackName by itself.
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshDeleteConfirmBody", "确定删除「{0}」？删除后可从云端同步恢复，本地列表将不再显示。"),
            name);
    }

    /// <summary>
    /// Unlike its Failed siblings, message is non-nullable and has no UnknownError fallback, so the
    /// caller must supply the failure text.
    /// </summary>
    public static string FormatOpenFailed(string targetTab, string message)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshOpenFailed", "{0}打开失败：{1}"),
            targetTab,
            message);
    }

    /// <summary>
    /// Only builds the text for an empty name. The emptiness check itself is done by the caller.
    /// </summary>
    public static string FormatCreateNameEmpty(string targetTab)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshCreateNameEmpty", "{0}失败：账户名称不能为空。"),
            targetTab);
    }

    /// <summary>
    /// Shares its fallback with FormatCommandFailed but uses its own key, so create failures can be
    /// worded apart from generic command failures.
    /// </summary>
    public static string FormatCreateFailed(string targetTab, string? error)
    {
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshCreateFailed", "{0}失败：{1}"),
            targetTab,
            error ?? UnknownError);
    }

    /// <summary>
    /// A null newDealId is formatted as an empty string by string.Format, so "AccID=" is left blank
    /// rather than throwing. A null filePath is mapped to empty, so the text ends with "→ " and
    /// nothing after it.
    /// </summary>
    public static string FormatCreateDone(string targetTab, int? newDealId, string accountName, string? filePath)
    {
        // accountName is inserted as given and is not trimmed or null-checked here, unlike
        // filePath.
        return string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRefreshCreateDone", "{0}成功 AccID={1}「{2}」→ {3}"),
            targetTab,
            newDealId,
            accountName,
            filePath ?? string.Empty);
    }
}

/// <summary>
/// Text and clipboard helpers for the self-drawn fund board. Some properties look up their own
/// keys, while the favorite labels delegate to another presenter.
/// </summary>
public static class MainWindowBoardPaintHostCopyPresenter
{
    /// <summary>
    /// A context menu style label with no placeholder. It is looked up on each read, like the other
    /// properties.
    /// </summary>
    public static string OpenFundDetail => UiMessages.Get(
        "MainWindowBoardPaintHostOpenFundDetail",
        "打开基金详情");

    /// <summary>
    /// These two reuse labels from MainChromeDefinitionCopyPresenter instead of having their own
    /// keys, so an override of those labels changes both places at once.
    /// </summary>
    public static string AddDefaultFavorite => MainChromeDefinitionCopyPresenter.AddDefaultFavorite;

    public static string RemoveDefaultFavorite => MainChromeDefinitionCopyPresenter.RemoveDefaultFavorite;

    /// <summary>
    /// FavoriteNeedBoardRow and CopyNeedBoardRow name their action before the colon, so the status
    /// line shows which action lacked a selected row.
    /// </summary>
    public static string FavoriteNeedBoardRow => UiMessages.Get(
        "MainWindowBoardPaintHostFavoriteNeedBoardRow",
        "自选：请先选中看板行。");

    /// <summary>
    /// This is an automation name rather than visible text, so changing it affects accessibility
    /// tools and UI tests that look up the element by name.
    /// </summary>
    public static string ViewportAutomationName => UiMessages.Get(
        "MainWindowBoardPaintHostViewportAutomationName",
        "净值看板自绘表");

    /// <summary>
    /// CopyCode and CopyRow are the action labels. FormatCopiedCodeStatus and FormatCopiedRowStatus
    /// report the results of those two actions.
    /// </summary>
    public static string CopyCode => UiMessages.Get(
        "MainWindowBoardPaintHostCopyCode",
        "复制代码");

    public static string CopyRow => UiMessages.Get(
        "MainWindowBoardPaintHostCopyRow",
        "复制行");

    public static string CopyNeedBoardRow => UiMessages.Get(
        "MainWindowBoardPaintHostCopyNeedRow",
        "复制：请先选中看板行。");

    public static string FormatCopiedCodeStatus(string code)
    {
        // The text is concatenated, not formatted, so an override cannot move the code elsewhere
        // in the sentence. The trailing space in the fallback is the only separator before the
        // code. The code is appended as given and is not trimmed here.
        return UiMessages.Get("MainWindowBoardPaintHostCopiedCode", "已复制代码 ") + code;
    }

    /// <summary>
    /// Uses the same concatenation as FormatCopiedCodeStatus: the status after a row copy names
    /// only the code, not the full row text, and the code is not trimmed here.
    /// </summary>
    public static string FormatCopiedRowStatus(string code)
    {
        return UiMessages.Get("MainWindowBoardPaintHostCopiedRow", "已复制行 ") + code;
    }

    public static string FormatCode(string? code)
    {
        // This is the single normalization point for board codes: null becomes empty and
        // surrounding whitespace is removed. FormatBoardRowClipboard reuses it so the copied row
        // and the copied code agree.
        return (code ?? string.Empty).Trim();
    }

    public static string FormatBoardRowClipboard(
        string? code,
        string? name,
        string? investType,
        string? latestDate,
        string? latestNav,
        string? accNav,
        string? riseText,
        string? risePctText)
    {
        // Trim removes edge whitespace, tabs included, from each field. A value's own leading or
        // trailing tab therefore cannot add an empty column.
        const string delimiter = "\t";
        // This always yields exactly eight fields joined by seven tabs, even when every input is
        // null. Each field is null-coalesced to empty and trimmed. For example, code " 000001 "
        // with all other fields null becomes "000001" followed by seven tabs. Callers that paste
        // into a spreadsheet rely on the column count staying fixed.
        return string.Join(
            delimiter,
            FormatCode(code),
            (name ?? string.Empty).Trim(),
            (investType ?? string.Empty).Trim(),
            (latestDate ?? string.Empty).Trim(),
            (latestNav ?? string.Empty).Trim(),
            (accNav ?? string.Empty).Trim(),
            (riseText ?? string.Empty).Trim(),
            (risePctText ?? string.Empty).Trim());
    }
}

/// <summary>
/// Holds only the scroll rail's approximate-row text.
/// </summary>
public static class MainWindowBoardRuntimeCopyPresenter
{
    /// <summary>
    /// Uses the invariant culture, unlike the account formatters, and applies no range check. For
    /// example, approxRow 12 and totalRows 300 fill the template as 12/300, and a row number above
    /// the total passes through unchanged.
    /// </summary>
    public static string FormatRailApproxRow(int approxRow, int totalRows)
    {
        return string.Format(
            System.Globalization.CultureInfo.InvariantCulture,
            UiMessages.Get("MainWindowBoardRuntimeFormatRailApproxRow", "竖杆 约第 {0}/{1} 行"),
            approxRow,
            totalRows);
    }
}
