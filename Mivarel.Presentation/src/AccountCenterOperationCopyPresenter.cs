/*
 * Builds the user-facing text for account-center operations: login, logout, saving preferences,
 * clearing recent and favorite lists, retry and busy states, and commands that need the server.
 * Each property passes an AccountCenterOp-prefixed key and a built-in Chinese default to
 * UiMessages.Get. Because the properties are expression-bodied, that call runs again on every
 * read, and nothing is cached here. The Format methods at the end join these pieces with reasons,
 * traces and names supplied by the caller. Separators such as "；", "：", "，" and the full-width
 * parentheses are literals, so no key can change them. The class holds no state, so its members
 * can be called in any order.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>账号中心登录/退出/保存/清空等操作反馈文案（<see cref="UiMessages"/> 覆盖键 <c>AccountCenterOp*</c>）。</summary>
public static class AccountCenterOperationCopyPresenter
{
    /// <summary>
    /// FormatCenterAction and FormatServerPendingMid use this prefix. Many Center* and *Mid texts
    /// below carry the same prefix inside their own defaults, so overriding only this key leaves
    /// those texts unchanged.
    /// </summary>
    public static string PrefixCenter => UiMessages.Get("AccountCenterOpPrefixCenter", "账号中心：");

    /// <summary>
    /// FormatPleaseWait appends this suffix. The default starts with a full-width comma so it
    /// follows an action phrase, e.g. "正在清空最近查看" becomes "正在清空最近查看，请稍候。".
    /// </summary>
    public static string PleaseWaitSuffix => UiMessages.Get("AccountCenterOpPleaseWaitSuffix", "，请稍候。");

    /// <summary>
    /// The target names fit the targetName argument of FormatCleared, FormatClearFailed and
    /// FormatClearFailRetry; for example, FormatCleared(TargetRecent) gives "最近查看已清空".
    /// </summary>
    public static string TargetRecent => UiMessages.Get("AccountCenterOpTargetRecent", "最近查看");

    public static string TargetFavorite => UiMessages.Get("AccountCenterOpTargetFavorite", "默认自选");

    public static string TargetGeneric => UiMessages.Get("AccountCenterOpTargetGeneric", "目标");

    /// <summary>
    /// These are short operation labels, and nothing in this class combines them. Callers decide
    /// where they go, for example as the retryTrace argument of the retry formats.
    /// </summary>
    public static string TraceLogin => UiMessages.Get("AccountCenterOpTraceLogin", "登录");

    public static string TraceLogout => UiMessages.Get("AccountCenterOpTraceLogout", "退出");

    public static string TraceSavePreferences => UiMessages.Get("AccountCenterOpTraceSavePreferences", "保存偏好");

    public static string TraceClearRecent => UiMessages.Get("AccountCenterOpTraceClearRecent", "清空最近查看");

    public static string TraceClearFavorite => UiMessages.Get("AccountCenterOpTraceClearFavorite", "清空默认自选");

    public static string RetryLogin => UiMessages.Get("AccountCenterOpRetryLogin", "重试登录");

    public static string RetryLogout => UiMessages.Get("AccountCenterOpRetryLogout", "重试退出");

    public static string RetrySavePreferences => UiMessages.Get("AccountCenterOpRetrySavePreferences", "重试保存偏好");

    public static string RetryClearRecent => UiMessages.Get("AccountCenterOpRetryClearRecent", "重试清空最近查看");

    public static string RetryClearFavorite => UiMessages.Get("AccountCenterOpRetryClearFavorite", "重试清空默认自选");

    /// <summary>
    /// These are bare status words with no punctuation, suited to the value argument of
    /// FormatRecentOpStatus or the statusText argument of FormatRetryTraceSuffix.
    /// </summary>
    public static string Done => UiMessages.Get("AccountCenterOpDone", "已完成");

    public static string Failed => UiMessages.Get("AccountCenterOpFailed", "已失败");

    public static string UnknownReason => UiMessages.Get("AccountCenterOpUnknownReason", "未知原因");

    public static string Running => UiMessages.Get("AccountCenterOpRunning", "处理中");

    /// <summary>
    /// FormatRetrySuccess and FormatRetryFailure use these leads. Both end in a full-width colon,
    /// so the trace follows directly.
    /// </summary>
    public static string RetrySuccessLead => UiMessages.Get("AccountCenterOpRetrySuccessLead", "重试成功：");

    public static string RetryFailureLead => UiMessages.Get("AccountCenterOpRetryFailureLead", "重试失败：");

    /// <summary>
    /// The generic default matches RetryPendingLead without its trailing colon.
    /// FormatRetryPendingMid falls back to it when the trace is blank, so keep the two keys
    /// consistent when overriding either one.
    /// </summary>
    public static string RetryPendingGeneric => UiMessages.Get("AccountCenterOpRetryPendingGeneric", "账号中心：正在重试操作");

    public static string RetryPendingLead => UiMessages.Get("AccountCenterOpRetryPendingLead", "账号中心：正在重试：");

    /// <summary>
    /// FormatRetryDispatchMid wraps a trace between this lead and RetryDispatchTail, e.g.
    /// "账号中心：正在重试上一次" + "登录" + "操作".
    /// </summary>
    public static string RetryDispatchLead => UiMessages.Get("AccountCenterOpRetryDispatchLead", "账号中心：正在重试上一次");

    public static string RetryDispatchTail => UiMessages.Get("AccountCenterOpRetryDispatchTail", "操作");

    /// <summary>
    /// The default has no trailing colon because FormatRetryFailureMid adds "：" only when a trace
    /// is present.
    /// </summary>
    public static string RetryFailureMidLead => UiMessages.Get("AccountCenterOpRetryFailureMidLead", "账号中心：重试失败");

    /// <summary>
    /// Pending texts come in three forms. Hint is a full sentence with a full stop, HintRetry is
    /// the same sentence with "重试" inserted, and Mid is a status line that starts with the center
    /// prefix.
    /// </summary>
    public static string LoginPendingHint => UiMessages.Get("AccountCenterOpLoginPendingHint", "正在登录并同步账号状态，请稍候。");

    public static string LoginPendingHintRetry => UiMessages.Get("AccountCenterOpLoginPendingHintRetry", "正在重试登录并同步账号状态，请稍候。");

    public static string LoginPendingMid => UiMessages.Get("AccountCenterOpLoginPendingMid", "账号中心：正在登录并同步状态");

    public static string LogoutPendingHint => UiMessages.Get("AccountCenterOpLogoutPendingHint", "正在退出并回退匿名访问，请稍候。");

    public static string LogoutPendingHintRetry => UiMessages.Get("AccountCenterOpLogoutPendingHintRetry", "正在重试退出并回退匿名访问，请稍候。");

    public static string LogoutPendingMid => UiMessages.Get("AccountCenterOpLogoutPendingMid", "账号中心：正在退出账号");

    public static string SavePreferencesPendingHint => UiMessages.Get("AccountCenterOpSavePreferencesPendingHint", "正在保存偏好并同步远端，请稍候。");

    public static string SavePreferencesPendingHintRetry => UiMessages.Get("AccountCenterOpSavePreferencesPendingHintRetry", "正在重试保存偏好并同步远端，请稍候。");

    public static string SavePreferencesPendingMid => UiMessages.Get("AccountCenterOpSavePreferencesPendingMid", "账号中心：正在保存偏好");

    /// <summary>
    /// These action phrases have no ending punctuation, so they can go through FormatPleaseWait or
    /// FormatCenterAction; e.g. FormatCenterAction(ClearFavoritePendingAction) gives
    /// "账号中心：正在清空默认自选".
    /// </summary>
    public static string ClearRecentPendingAction => UiMessages.Get("AccountCenterOpClearRecentPendingAction", "正在清空最近查看");

    public static string ClearRecentPendingActionRetry => UiMessages.Get("AccountCenterOpClearRecentPendingActionRetry", "正在重试清空最近查看");

    public static string ClearFavoritePendingAction => UiMessages.Get("AccountCenterOpClearFavoritePendingAction", "正在清空默认自选");

    public static string ClearFavoritePendingActionRetry => UiMessages.Get("AccountCenterOpClearFavoritePendingActionRetry", "正在重试清空默认自选");

    /// <summary>
    /// These texts reject a request while another operation is still running. Detail, RetryHint and
    /// Mid each have a retry variant that names the blocked request as a retry.
    /// </summary>
    public static string BusyRetryMid => UiMessages.Get("AccountCenterOpBusyRetryMid", "账号中心：当前有操作进行中，请稍候后再重试");

    public static string BusyDetail => UiMessages.Get("AccountCenterOpBusyDetail", "请求被拒绝：仍有操作进行中");

    public static string BusyDetailRetry => UiMessages.Get("AccountCenterOpBusyDetailRetry", "请求被拒绝：重试请求被阻塞（仍有操作进行中）");

    public static string BusyRetryHint => UiMessages.Get("AccountCenterOpBusyRetryHint", "请等待当前操作完成后重试。");

    public static string BusyRetryHintRetry => UiMessages.Get("AccountCenterOpBusyRetryHintRetry", "请等待当前操作完成后再重试。");

    public static string BusyMid => UiMessages.Get("AccountCenterOpBusyMid", "账号中心：当前有操作进行中，请稍候");

    public static string BusyMidRetry => UiMessages.Get("AccountCenterOpBusyMidRetry", "账号中心：重试请求被拒绝，当前有操作进行中");

    /// <summary>
    /// These texts cover a retry request made when no failed operation is on record, in detail,
    /// hint and center-prefixed forms.
    /// </summary>
    public static string RetryUnavailableDetail => UiMessages.Get("AccountCenterOpRetryUnavailableDetail", "当前没有可重试的失败操作");

    public static string RetryUnavailableHint => UiMessages.Get("AccountCenterOpRetryUnavailableHint", "请先执行账号操作。");

    public static string RetryUnavailableMid => UiMessages.Get("AccountCenterOpRetryUnavailableMid", "账号中心：当前没有可重试的失败操作");

    /// <summary>
    /// These texts cover an expired login session; ReloginRetryHint is the short form meant to
    /// follow a failure reason.
    /// </summary>
    public static string ReloginHint => UiMessages.Get("AccountCenterOpReloginHint", "登录态已失效，请在账号中心重新登录。");

    public static string ReloginDetail => UiMessages.Get("AccountCenterOpReloginDetail", "登录态失效，请重新登录");

    public static string ReloginRetryHint => UiMessages.Get("AccountCenterOpReloginRetryHint", "请重新登录后重试。");

    public static string ReloginMid => UiMessages.Get("AccountCenterOpReloginMid", "账号中心：登录态已失效，请重新登录");

    /// <summary>
    /// These texts cover login attempts with missing parameters or empty credentials.
    /// LoginFallbackFailureMid repeats the credentials hint with the center prefix.
    /// </summary>
    public static string LoginMissingRequestReason => UiMessages.Get("AccountCenterOpLoginMissingRequestReason", "缺少登录参数");

    public static string LoginMissingRequestHint => UiMessages.Get("AccountCenterOpLoginMissingRequestHint", "请重新输入账号密码后登录。");

    public static string LoginCredentialsRequiredHint => UiMessages.Get("AccountCenterOpLoginCredentialsRequiredHint", "请输入账号和密码后再登录。");

    public static string LoginFallbackRetryHint => UiMessages.Get("AccountCenterOpLoginFallbackRetryHint", "请检查账号密码或稍后重试。");

    public static string LoginFallbackFailureMid => UiMessages.Get("AccountCenterOpLoginFallbackFailureMid", "账号中心：请输入账号和密码后再登录");

    /// <summary>
    /// FormatLoginFailed uses LoginFailedLead. The timeout leads end in a comma and expect a
    /// continuation such as a retry hint, while the failed lead ends in a colon and expects a
    /// reason.
    /// </summary>
    public static string LoginFailedLead => UiMessages.Get("AccountCenterOpLoginFailedLead", "登录失败：");

    public static string LoginFlowTimeoutLead => UiMessages.Get("AccountCenterOpLoginFlowTimeoutLead", "登录流程超时，");

    public static string LoginFlowFailedLead => UiMessages.Get("AccountCenterOpLoginFlowFailedLead", "登录流程失败：");

    /// <summary>
    /// This open/close pair brackets the reason and hint in FormatLoginFlowFailed. The close text
    /// is also reused by FormatLogoutFlowFailed and FormatPrefsSaveFailed.
    /// </summary>
    public static string LoginFlowFailedOpen => UiMessages.Get("AccountCenterOpLoginFlowFailedOpen", "登录流程失败（");

    public static string LoginFlowFailedClose => UiMessages.Get("AccountCenterOpLoginFlowFailedClose", "）。");

    public static string LoginVerb => UiMessages.Get("AccountCenterOpLoginVerb", "登录");

    public static string LoginFallbackAnonDetail => UiMessages.Get("AccountCenterOpLoginFallbackAnonDetail", "登录失败：已回退匿名访问");

    public static string LoginFallbackAnonHint => UiMessages.Get("AccountCenterOpLoginFallbackAnonHint", "登录未成功，已回退匿名访问。");

    /// <summary>
    /// FormatLoggedIn and FormatLoginSuccess use these leads, with DashPlaceholder standing in when
    /// the user name is blank.
    /// </summary>
    public static string LoggedInLead => UiMessages.Get("AccountCenterOpLoggedInLead", "已登录：");

    public static string LoginSuccessLead => UiMessages.Get("AccountCenterOpLoginSuccessLead", "登录成功：");

    public static string DashPlaceholder => UiMessages.Get("AccountCenterOpDashPlaceholder", "-");

    /// <summary>
    /// These pieces feed the clear formats: FormatClearFailed(TargetFavorite) gives "清空默认自选失败", and
    /// FormatClearFailRetry gives "请稍后重试清空默认自选。".
    /// </summary>
    public static string ClearedSuffix => UiMessages.Get("AccountCenterOpClearedSuffix", "已清空");

    public static string ClearFailOpen => UiMessages.Get("AccountCenterOpClearFailOpen", "清空");

    public static string ClearFailClose => UiMessages.Get("AccountCenterOpClearFailClose", "失败");

    public static string ClearFailRetryLead => UiMessages.Get("AccountCenterOpClearFailRetryLead", "请稍后重试清空");

    public static string ClearFailRetryTail => UiMessages.Get("AccountCenterOpClearFailRetryTail", "。");

    /// <summary>
    /// Logout and account switching both end in anonymous access, and each detail default says so;
    /// switching has its own hint and Mid text.
    /// </summary>
    public static string LogoutSuccessHint => UiMessages.Get("AccountCenterOpLogoutSuccessHint", "已退出账号，当前已回退匿名访问。");

    public static string LogoutSuccessDetail => UiMessages.Get("AccountCenterOpLogoutSuccessDetail", "退出成功：已回退匿名访问");

    public static string SwitchAccountHint => UiMessages.Get("AccountCenterOpSwitchAccountHint", "已切换到账号中心，可重新登录其他账号。");

    public static string SwitchAccountDetail => UiMessages.Get("AccountCenterOpSwitchAccountDetail", "切换账号成功：已回退匿名访问");

    public static string SwitchAccountMid => UiMessages.Get("AccountCenterOpSwitchAccountMid", "账号中心：已切换到账号中心，可重新登录其他账号");

    /// <summary>
    /// These help texts state that account master data is authoritative on the server and that the
    /// client keeps only local helper data.
    /// </summary>
    public static string HelpHint => UiMessages.Get("AccountCenterOpHelpHint", "账号中心帮助：账户主数据以服务端为权威源；客户端只保留登录偏好、自选与最近查看等本地辅助数据。");

    public static string HelpDetail => UiMessages.Get("AccountCenterOpHelpDetail", "帮助：已打开账号中心使用说明");

    public static string HelpMid => UiMessages.Get("AccountCenterOpHelpMid", "账号中心：已打开账户帮助提示");

    /// <summary>
    /// The logout leads mirror the login ones. There is no logout close text, so logout formats
    /// borrow LoginFlowFailedClose.
    /// </summary>
    public static string LogoutFailedLead => UiMessages.Get("AccountCenterOpLogoutFailedLead", "退出失败：");

    public static string LogoutFlowTimeoutLead => UiMessages.Get("AccountCenterOpLogoutFlowTimeoutLead", "退出流程超时，");

    public static string LogoutFlowFailedLead => UiMessages.Get("AccountCenterOpLogoutFlowFailedLead", "退出流程失败：");

    public static string LogoutFlowFailedOpen => UiMessages.Get("AccountCenterOpLogoutFlowFailedOpen", "退出流程失败（");

    public static string LogoutVerb => UiMessages.Get("AccountCenterOpLogoutVerb", "退出");

    /// <summary>
    /// The Center* variants carry the "账号中心：" prefix inside their defaults rather than composing it
    /// from PrefixCenter.
    /// </summary>
    public static string CenterLoginFlowTimeoutLead => UiMessages.Get("AccountCenterOpCenterLoginFlowTimeoutLead", "账号中心：登录流程超时，");

    public static string CenterLoginFlowLead => UiMessages.Get("AccountCenterOpCenterLoginFlowLead", "账号中心：登录流程");

    public static string CenterLoginVerb => UiMessages.Get("AccountCenterOpCenterLoginVerb", "账号中心：登录");

    public static string CenterLoginFlowFailedOpen => UiMessages.Get("AccountCenterOpCenterLoginFlowFailedOpen", "账号中心：登录流程失败（");

    public static string CenterLogoutFlowTimeoutLead => UiMessages.Get("AccountCenterOpCenterLogoutFlowTimeoutLead", "账号中心：退出流程超时，");

    public static string CenterLogoutFlowLead => UiMessages.Get("AccountCenterOpCenterLogoutFlowLead", "账号中心：退出流程");

    public static string CenterLogoutVerb => UiMessages.Get("AccountCenterOpCenterLogoutVerb", "账号中心：退出");

    public static string CenterLogoutFlowFailedOpen => UiMessages.Get("AccountCenterOpCenterLogoutFlowFailedOpen", "账号中心：退出流程失败（");

    /// <summary>
    /// These texts cover preference saving where local storage succeeded. The "But" leads end in a
    /// comma or colon so a remote timeout or failure reason can follow.
    /// </summary>
    public static string PrefsLocalSavedHint => UiMessages.Get("AccountCenterOpPrefsLocalSavedHint", "本地偏好已保存。");

    public static string PrefsLocalSavedDetail => UiMessages.Get("AccountCenterOpPrefsLocalSavedDetail", "本地偏好已保存");

    public static string PrefsLocalSavedButRemoteTimeoutLead => UiMessages.Get("AccountCenterOpPrefsLocalSavedButRemoteTimeoutLead", "本地偏好已保存，但远端同步超时，");

    public static string PrefsLocalSavedButRemoteFailLead => UiMessages.Get("AccountCenterOpPrefsLocalSavedButRemoteFailLead", "本地偏好已保存，但远端同步失败：");

    public static string PrefsLocalSavedButRemoteLead => UiMessages.Get("AccountCenterOpPrefsLocalSavedButRemoteLead", "本地偏好已保存，但远端同步");

    public static string PrefsLocalSavedButLead => UiMessages.Get("AccountCenterOpPrefsLocalSavedButLead", "本地偏好已保存，但");

    public static string PrefsLocalSavedRemoteFailLead => UiMessages.Get("AccountCenterOpPrefsLocalSavedRemoteFailLead", "本地偏好已保存，远端同步失败：");

    public static string PrefsLocalSavedComma => UiMessages.Get("AccountCenterOpPrefsLocalSavedComma", "本地偏好已保存，");

    /// <summary>
    /// These texts cover a failed preference save. FormatPrefsSaveFailed uses PrefsSaveFailOpen.
    /// </summary>
    public static string PrefsSaveTimeoutLead => UiMessages.Get("AccountCenterOpPrefsSaveTimeoutLead", "保存偏好超时，");

    public static string PrefsSaveFailLead => UiMessages.Get("AccountCenterOpPrefsSaveFailLead", "保存偏好失败：");

    public static string PrefsSaveFailOpen => UiMessages.Get("AccountCenterOpPrefsSaveFailOpen", "保存偏好失败（");

    public static string PrefsSaveVerb => UiMessages.Get("AccountCenterOpPrefsSaveVerb", "保存偏好");

    public static string CenterPrefsSaveTimeoutLead => UiMessages.Get("AccountCenterOpCenterPrefsSaveTimeoutLead", "账号中心：保存偏好超时，");

    public static string CenterPrefsSaveLead => UiMessages.Get("AccountCenterOpCenterPrefsSaveLead", "账号中心：保存偏好");

    public static string CenterPrefsSaveFailOpen => UiMessages.Get("AccountCenterOpCenterPrefsSaveFailOpen", "账号中心：保存偏好失败（");

    /// <summary>
    /// The remote-synced leads have no ending. The success formats add "。" or nothing, and the
    /// fallback formats add the delayed-snapshot tails instead.
    /// </summary>
    public static string PrefsRemoteSyncedHintLead => UiMessages.Get("AccountCenterOpPrefsRemoteSyncedHintLead", "本地偏好已保存，并已同步到远端");

    public static string PrefsRemoteSyncedDetailLead => UiMessages.Get("AccountCenterOpPrefsRemoteSyncedDetailLead", "偏好已同步远端");

    public static string PrefsRemoteFallbackHintTail => UiMessages.Get("AccountCenterOpPrefsRemoteFallbackHintTail", "；快照回拉延后，稍后将自动校准。");

    public static string PrefsRemoteFallbackDetailTail => UiMessages.Get("AccountCenterOpPrefsRemoteFallbackDetailTail", "；快照回拉延后");

    public static string PrefsRemoteFallbackRetryHint => UiMessages.Get("AccountCenterOpPrefsRemoteFallbackRetryHint", "若需立即一致，请手动刷新资产页或账户报表。");

    /// <summary>
    /// This is a complete message for saving while anonymous, where nothing is sent to the remote
    /// side.
    /// </summary>
    public static string PrefsAnonymousSuccess => UiMessages.Get("AccountCenterOpPrefsAnonymousSuccess", "本地偏好已保存（匿名访问，未同步远端）");

    /// <summary>
    /// FormatServerPendingHint, Detail and Mid assemble these pieces around a command name and a
    /// write scope.
    /// </summary>
    public static string ServerPendingHintOpen => UiMessages.Get("AccountCenterOpServerPendingHintOpen", "已打开账号中心。");

    public static string ServerPendingNeed => UiMessages.Get("AccountCenterOpServerPendingNeed", "需要服务端");

    public static string ServerPendingHintClose => UiMessages.Get("AccountCenterOpServerPendingHintClose", "，当前客户端不创建本地账户主数据。");

    public static string ServerPendingDetailMid => UiMessages.Get("AccountCenterOpServerPendingDetailMid", "待接入：等待服务端");

    public static string ServerPendingMidNeed => UiMessages.Get("AccountCenterOpServerPendingMidNeed", "需服务端");

    /// <summary>
    /// The command names and write scopes fit the command and writeScope arguments of the
    /// server-pending formats, e.g. CmdDeposit with ScopeFundsWrite.
    /// </summary>
    public static string CmdNewAccount => UiMessages.Get("AccountCenterOpCmdNewAccount", "新建账户");

    public static string CmdDeposit => UiMessages.Get("AccountCenterOpCmdDeposit", "存款");

    public static string CmdWithdraw => UiMessages.Get("AccountCenterOpCmdWithdraw", "取款");

    public static string CmdAccountOp => UiMessages.Get("AccountCenterOpCmdAccountOp", "账号操作");

    public static string ScopeAccountWrite => UiMessages.Get("AccountCenterOpScopeAccountWrite", "账户写接口");

    public static string ScopeFundsWrite => UiMessages.Get("AccountCenterOpScopeFundsWrite", "账户/资金写接口");

    public static string ScopeAllWrite => UiMessages.Get("AccountCenterOpScopeAllWrite", "账户/交易/资金写接口");

    public static string ScopeTradeWrite => UiMessages.Get("AccountCenterOpScopeTradeWrite", "账户/交易写接口");

    public static string TargetItem => UiMessages.Get("AccountCenterOpTargetItem", "目标项");

    /// <summary>
    /// FormatRecentOpStatus uses RecentOpLead. RecentOpInProgress repeats the same lead in its own
    /// default with a fixed in-progress value.
    /// </summary>
    public static string RecentOpLead => UiMessages.Get("AccountCenterOpRecentOpLead", "最近操作：");

    public static string PleaseRetryShort => UiMessages.Get("AccountCenterOpPleaseRetryShort", "请稍后重试。");

    public static string OpInProgressHint => UiMessages.Get("AccountCenterOpOpInProgressHint", "账号操作处理中，请稍候。");

    public static string RecentOpInProgress => UiMessages.Get("AccountCenterOpRecentOpInProgress", "最近操作：进行中...");

    public static string ErrorRetryHintDefault => UiMessages.Get("AccountCenterOpErrorRetryHintDefault", "可重试当前操作，或检查网络后重试。");

    /// <summary>
    /// The join text has a space on each side of the pipe so it reads as a separator after the
    /// status; FormatRetryTraceSuffix uses it.
    /// </summary>
    public static string RetryTraceJoin => UiMessages.Get("AccountCenterOpRetryTraceJoin", " | 可重试：");

    /// <summary>
    /// These texts report an automatic login that uses saved credentials, and the case where no
    /// password is available so startup stays anonymous.
    /// </summary>
    public static string AutoLoginTrying => UiMessages.Get("AccountCenterOpAutoLoginTrying", "正在使用已保存账号尝试自动登录。");

    public static string AutoLoginNoPassword => UiMessages.Get("AccountCenterOpAutoLoginNoPassword", "已启用自动登录，但当前没有可用密码，本次以匿名访问启动。");

    /// <summary>
    /// The default equals RetryDispatchLead + RetryDispatchTail with no trace in between.
    /// FormatRetryDispatchMid returns it when the trace is blank.
    /// </summary>
    public static string RetryDispatchGeneric => UiMessages.Get("AccountCenterOpRetryDispatchGeneric", "账号中心：正在重试上一次操作");

    /// <summary>
    /// Unlike the Mid formats, these two neither trim nor check for blank. C# string concatenation
    /// turns null into empty, so a blank trace gives "重试成功：；" + detail.
    /// </summary>
    public static string FormatRetrySuccess(string retryTrace, string detail)
        => RetrySuccessLead + retryTrace + "；" + detail;

    public static string FormatRetryFailure(string retryTrace, string detail)
        => RetryFailureLead + retryTrace + "；" + detail;

    /// <summary>
    /// A null trace becomes empty and the trace is trimmed, but the reason is used as given. For
    /// example, trace " 登录 " with reason "超时" gives "账号中心：重试失败：登录（超时）".
    /// </summary>
    public static string FormatRetryFailureMid(string retryTrace, string reason)
    {
        var t = retryTrace?.Trim() ?? string.Empty;
        // A blank trace drops the colon together with the trace, giving "账号中心：重试失败（超时）".
        return !string.IsNullOrWhiteSpace(t)
            ? RetryFailureMidLead + "：" + t + "（" + reason + "）"
            : RetryFailureMidLead + "（" + reason + "）";
    }

    /// <summary>
    /// A non-blank trace is trimmed and appended after the lead's colon. A null or whitespace trace
    /// returns RetryPendingGeneric, so no dangling colon appears.
    /// </summary>
    public static string FormatRetryPendingMid(string retryTrace)
    {
        var t = retryTrace?.Trim() ?? string.Empty;
        return !string.IsNullOrWhiteSpace(t) ? RetryPendingLead + t : RetryPendingGeneric;
    }

    /// <summary>
    /// Trace "登录" gives "账号中心：正在重试上一次登录操作". A blank trace returns RetryDispatchGeneric.
    /// </summary>
    public static string FormatRetryDispatchMid(string retryTrace)
    {
        var t = retryTrace?.Trim() ?? string.Empty;
        return !string.IsNullOrWhiteSpace(t) ? RetryDispatchLead + t + RetryDispatchTail : RetryDispatchGeneric;
    }

    /// <summary>
    /// The action text is used as given; a null action leaves just the suffix.
    /// </summary>
    public static string FormatPleaseWait(string actionText) => actionText + PleaseWaitSuffix;

    public static string FormatCenterAction(string actionText) => PrefixCenter + actionText;

    /// <summary>
    /// The reason is appended with no trimming, e.g. "密码错误" gives "登录失败：密码错误".
    /// </summary>
    public static string FormatLoginFailed(string reason) => LoginFailedLead + reason;

    /// <summary>
    /// Reason "网络错误" with hint "请稍后重试" gives "登录流程失败（网络错误，请稍后重试）。". A hint that already ends in a
    /// full stop would sit right before the closing bracket.
    /// </summary>
    public static string FormatLoginFlowFailed(string reason, string recoveryHint)
        => LoginFlowFailedOpen + reason + "，" + recoveryHint + LoginFlowFailedClose;

    /// <summary>
    /// The name is trimmed, and a null or whitespace name shows DashPlaceholder, giving "已登录：-".
    /// </summary>
    public static string FormatLoggedIn(string userName)
    {
        var name = userName?.Trim() ?? string.Empty;
        return !string.IsNullOrWhiteSpace(name) ? LoggedInLead + name : LoggedInLead + DashPlaceholder;
    }

    /// <summary>
    /// This follows the same trim-and-placeholder rule as FormatLoggedIn, e.g. " alice " gives
    /// "登录成功：alice".
    /// </summary>
    public static string FormatLoginSuccess(string userName)
    {
        var name = userName?.Trim() ?? string.Empty;
        return !string.IsNullOrWhiteSpace(name) ? LoginSuccessLead + name : LoginSuccessLead + DashPlaceholder;
    }

    /// <summary>
    /// The target name is not trimmed, so surrounding spaces stay in the output.
    /// </summary>
    public static string FormatCleared(string targetName) => targetName + ClearedSuffix;

    public static string FormatClearFailed(string targetName) => ClearFailOpen + targetName + ClearFailClose;

    public static string FormatClearFailRetry(string targetName) => ClearFailRetryLead + targetName + ClearFailRetryTail;

    public static string FormatLogoutFailed(string reason) => LogoutFailedLead + reason;

    /// <summary>
    /// This closes with LoginFlowFailedClose, so overriding that key changes the login, logout and
    /// preference-save failure texts together.
    /// </summary>
    public static string FormatLogoutFlowFailed(string reason, string recoveryHint)
        => LogoutFlowFailedOpen + reason + "，" + recoveryHint + LoginFlowFailedClose;

    /// <summary>
    /// Reason "超时" with hint "请稍后重试" gives "保存偏好失败（超时，请稍后重试）。", using the shared login close text.
    /// </summary>
    public static string FormatPrefsSaveFailed(string reason, string recoveryHint)
        => PrefsSaveFailOpen + reason + "，" + recoveryHint + LoginFlowFailedClose;

    /// <summary>
    /// Command "存款" with scope "账户/资金写接口" gives "已打开账号中心。存款需要服务端账户/资金写接口，当前客户端不创建本地账户主数据。".
    /// </summary>
    public static string FormatServerPendingHint(string command, string writeScope)
        => ServerPendingHintOpen + command + ServerPendingNeed + writeScope + ServerPendingHintClose;

    /// <summary>
    /// The same arguments give "存款待接入：等待服务端账户/资金写接口".
    /// </summary>
    public static string FormatServerPendingDetail(string command, string writeScope)
        => command + ServerPendingDetailMid + writeScope;

    /// <summary>
    /// The same arguments give "账号中心：存款需服务端账户/资金写接口", built from PrefixCenter rather than a
    /// prefixed default.
    /// </summary>
    public static string FormatServerPendingMid(string command, string writeScope)
        => PrefixCenter + command + ServerPendingMidNeed + writeScope;

    /// <summary>
    /// The trace suffix goes before the full stop, so an empty suffix gives "本地偏好已保存，并已同步到远端。".
    /// </summary>
    public static string FormatPrefsRemoteSuccessHint(string traceSuffix)
        => PrefsRemoteSyncedHintLead + traceSuffix + "。";

    public static string FormatPrefsRemoteSuccessDetail(string traceSuffix)
        => PrefsRemoteSyncedDetailLead + traceSuffix;

    /// <summary>
    /// This is the same lead and suffix as the success hint, but the fallback tail replaces the
    /// final full stop to say that snapshot refresh is delayed.
    /// </summary>
    public static string FormatPrefsRemoteFallbackHint(string traceSuffix)
        => PrefsRemoteSyncedHintLead + traceSuffix + PrefsRemoteFallbackHintTail;

    /// <summary>
    /// This is the short detail form: the synced lead, the suffix, then "；快照回拉延后".
    /// </summary>
    public static string FormatPrefsRemoteFallbackDetail(string traceSuffix)
        => PrefsRemoteSyncedDetailLead + traceSuffix + PrefsRemoteFallbackDetailTail;

    /// <summary>
    /// Stamp S with value "已完成" gives "最近操作：S（已完成）". Neither argument is trimmed.
    /// </summary>
    public static string FormatRecentOpStatus(string stamp, string value)
        => RecentOpLead + stamp + "（" + value + "）";

    /// <summary>
    /// Status "已失败" with trace "重试登录" gives "已失败 | 可重试：重试登录".
    /// </summary>
    public static string FormatRetryTraceSuffix(string statusText, string retryTrace)
        => statusText + RetryTraceJoin + retryTrace;
}
