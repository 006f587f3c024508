/*
 * Turns the state of account-center operations into user-facing text: login, logout, saving
 * preferences, clearing recent or favorite funds, switching account, help, and server-backed
 * commands. Each builder returns a string from constants and formatters in
 * AccountCenterOperationCopyPresenter, AccountStatusCopyPresenter and
 * AccountRemoteFailureCopyPresenter, or assembles one inline. A boolean isRetry, or an
 * AccountCenterRetryKind resolved to a trace text, picks between normal and retry wording. Failure
 * builders switch on AccountFailureFeedback.Kind and fall back to the feedback's own Reason and
 * RecoveryHint for other kinds. Null or blank inputs are trimmed and replaced with fallback words.
 * The class keeps no state and has no required call order.
 */
namespace Mivarel.Presentation;

/// <summary>账户中心操作/反馈文案 helper。</summary>
/// <remarks>
/// 账户中心操作/反馈文案聚合层：登录/登出/保存偏好/一键清除 4 类按钮
/// 在「正常 / 待执行 / 重试」三态下的 hint / 详情 / 中间状态文案收口为可单测的纯静态 helper。
///
/// 模式约定：正常态沿用原文案，重试态加「重试」前缀（如「重试登录中」「重试一键清除最近资金中，请稍候」）。<br/>
/// 与 <see cref="AccountStatusCopyPresenter"/> 互补：本类聚焦「按钮操作反馈」（CurrentHint / OperationStatus），
/// 不替代顶栏账户徽章与 4 段 hint（仍由 <see cref="AccountStatusCopyPresenter"/> 维持）。
/// 共用下沉的失败文案由 <see cref="AccountRemoteFailureCopyPresenter"/> 承担（reason 关键字 / 恢复建议 / 中间状态尾巴）。<br/>
/// 共用文案 / 语气词由 <see cref="AccountCenterOperationCopyPresenter"/> 承担。
/// </remarks>
public static class AccountCenterOperationTextHelper
{
    /// <summary>
    /// Initial hint shown before any account operation has run; returns the anonymous-continue
    /// copy.
    /// </summary>
    public static string BuildInitialHintText()
    {
        return AccountStatusCopyPresenter.AnonymousContinue;
    }

    /// <summary>
    /// Initial operation status, meaning no recent operations yet.
    /// </summary>
    public static string BuildInitialOperationStatusText()
    {
        return AccountStatusCopyPresenter.RecentOpsEmpty;
    }

    /// <summary>
    /// Hint used once the account status has been synchronized.
    /// </summary>
    public static string BuildAccountStatusSyncedHintText()
    {
        return AccountStatusCopyPresenter.AccountSynced;
    }

    /// <summary>
    /// 一键清除操作在「正常态 / 待执行态」下面向用户可见的目标项文案。
    /// <list type="bullet">
    /// <item>ClearRecentFunds → 「最近资金」</item>
    /// <item>ClearFavoriteFunds → 「自选资金」</item>
    /// <item>其它（含 None / Login / Logout / SavePreferences） → 「目标项」</item>
    /// </list>
    /// </summary>
    public static string ResolveClearTargetName(AccountCenterRetryKind retryKind)
    {
        return retryKind switch
        {
            AccountCenterRetryKind.ClearRecentFunds => AccountCenterOperationCopyPresenter.TargetRecent,
            AccountCenterRetryKind.ClearFavoriteFunds => AccountCenterOperationCopyPresenter.TargetFavorite,
            _ => AccountCenterOperationCopyPresenter.TargetGeneric,
        };
    }

    /// <summary>
    /// Maps each retryable kind to its retry button label. None and any value not listed fall back
    /// to the generic retry-last-failed copy from AccountStatusCopyPresenter.
    /// </summary>
    public static string ResolveRetryButtonText(AccountCenterRetryKind retryKind)
    {
        return retryKind switch
        {
            AccountCenterRetryKind.Login => AccountCenterOperationCopyPresenter.RetryLogin,
            AccountCenterRetryKind.Logout => AccountCenterOperationCopyPresenter.RetryLogout,
            AccountCenterRetryKind.SavePreferences => AccountCenterOperationCopyPresenter.RetrySavePreferences,
            AccountCenterRetryKind.ClearRecentFunds => AccountCenterOperationCopyPresenter.RetryClearRecent,
            AccountCenterRetryKind.ClearFavoriteFunds => AccountCenterOperationCopyPresenter.RetryClearFavorite,
            _ => AccountStatusCopyPresenter.RetryLastFailed,
        };
    }

    /// <summary>
    /// Maps each retryable kind to the trace text placed in retry details and mid statuses. Kinds
    /// without a mapping, including None, yield an empty string, which the detail builders below
    /// treat as "no trace" and skip.
    /// </summary>
    public static string ResolveRetryTraceText(AccountCenterRetryKind retryKind)
    {
        return retryKind switch
        {
            AccountCenterRetryKind.Login => AccountCenterOperationCopyPresenter.TraceLogin,
            AccountCenterRetryKind.Logout => AccountCenterOperationCopyPresenter.TraceLogout,
            AccountCenterRetryKind.SavePreferences => AccountCenterOperationCopyPresenter.TraceSavePreferences,
            AccountCenterRetryKind.ClearRecentFunds => AccountCenterOperationCopyPresenter.TraceClearRecent,
            AccountCenterRetryKind.ClearFavoriteFunds => AccountCenterOperationCopyPresenter.TraceClearFavorite,
            _ => string.Empty,
        };
    }

    /// <summary>
    /// Builds the success detail, adding the retry trace only in the retry state and only when a
    /// non-blank trace text exists.
    /// </summary>
    public static string BuildRetrySuccessDetail(bool isRetry, string retryTraceText, string detail)
    {
        // Null or whitespace-only detail becomes the shared "done" copy, so the result is never
        // blank. For example, detail null with isRetry false returns
        // AccountCenterOperationCopyPresenter.Done.
        var normalizedDetail = detail?.Trim() ?? string.Empty;
        if (string.IsNullOrWhiteSpace(normalizedDetail))
        {
            normalizedDetail = AccountCenterOperationCopyPresenter.Done;
        }

        // In the normal state the trace text is ignored entirely, even when it is non-empty.
        if (!isRetry)
        {
            return normalizedDetail;
        }

        // A blank trace, for example from ResolveRetryTraceText(None), makes the retry path return
        // the plain detail instead of calling FormatRetrySuccess with an empty trace.
        var normalizedTraceText = retryTraceText?.Trim() ?? string.Empty;
        return !string.IsNullOrWhiteSpace(normalizedTraceText)
            ? AccountCenterOperationCopyPresenter.FormatRetrySuccess(normalizedTraceText, normalizedDetail)
            : normalizedDetail;
    }

    /// <summary>
    /// Resolves the trace from the kind and delegates, so a retry of an unmapped kind gets the
    /// plain detail.
    /// </summary>
    public static string BuildRetrySuccessDetail(bool isRetry, AccountCenterRetryKind retryKind, string detail)
    {
        return BuildRetrySuccessDetail(isRetry, ResolveRetryTraceText(retryKind), detail);
    }

    /// <summary>
    /// Mirrors BuildRetrySuccessDetail but uses the "failed" copy for a blank detail and
    /// FormatRetryFailure for the retry wrapping.
    /// </summary>
    public static string BuildRetryFailureDetail(bool isRetry, string retryTraceText, string detail)
    {
        var normalizedDetail = detail?.Trim() ?? string.Empty;
        if (string.IsNullOrWhiteSpace(normalizedDetail))
        {
            normalizedDetail = AccountCenterOperationCopyPresenter.Failed;
        }

        if (!isRetry)
        {
            return normalizedDetail;
        }

        // As in the success path, only a non-blank trimmed trace gets the retry wrapper. Otherwise
        // the normalized detail is returned as it is.
        var normalizedTraceText = retryTraceText?.Trim() ?? string.Empty;
        return !string.IsNullOrWhiteSpace(normalizedTraceText)
            ? AccountCenterOperationCopyPresenter.FormatRetryFailure(normalizedTraceText, normalizedDetail)
            : normalizedDetail;
    }

    /// <summary>
    /// Resolves the trace from the kind and delegates to the string overload.
    /// </summary>
    public static string BuildRetryFailureDetail(bool isRetry, AccountCenterRetryKind retryKind, string detail)
    {
        return BuildRetryFailureDetail(isRetry, ResolveRetryTraceText(retryKind), detail);
    }

    /// <summary>
    /// Builds the mid status after a failed retry. A null or blank reason becomes the
    /// unknown-reason copy. The trace text is passed to the formatter as given, without trimming or
    /// a blank check.
    /// </summary>
    public static string BuildRetryFailureMidStatus(string retryTraceText, string reason)
    {
        var normalized = reason?.Trim() ?? string.Empty;
        if (string.IsNullOrWhiteSpace(normalized))
        {
            normalized = AccountCenterOperationCopyPresenter.UnknownReason;
        }

        return AccountCenterOperationCopyPresenter.FormatRetryFailureMid(retryTraceText, normalized);
    }

    /// <summary>
    /// Resolves the trace from the kind first. For unmapped kinds the formatter receives an empty
    /// trace.
    /// </summary>
    public static string BuildRetryFailureMidStatus(AccountCenterRetryKind retryKind, string reason)
    {
        return BuildRetryFailureMidStatus(ResolveRetryTraceText(retryKind), reason);
    }

    /// <summary>
    /// Mid status shown while a retry waits to run. The formatter receives the trace text
    /// unchanged.
    /// </summary>
    public static string BuildRetryPendingMidStatus(string retryTraceText)
    {
        return AccountCenterOperationCopyPresenter.FormatRetryPendingMid(retryTraceText);
    }

    /// <summary>
    /// Mid status shown when a retry is dispatched. The formatter receives the trace text
    /// unchanged.
    /// </summary>
    public static string BuildRetryDispatchMidStatus(string retryTraceText)
    {
        return AccountCenterOperationCopyPresenter.FormatRetryDispatchMid(retryTraceText);
    }

    /// <summary>
    /// Picks between two caller-supplied hints. Neither text is checked for null or blank.
    /// </summary>
    public static string BuildPendingHint(bool isRetry, string normalHintText, string retryHintText)
    {
        return isRetry ? retryHintText : normalHintText;
    }

    /// <summary>
    /// In the retry state the caller's normal mid status is discarded and the text comes from the
    /// retry trace. Otherwise the normal text is returned unchanged.
    /// </summary>
    public static string BuildPendingMidStatus(
        bool isRetry,
        string retryTraceText,
        string normalMidStatus)
    {
        return isRetry
            ? BuildRetryPendingMidStatus(retryTraceText)
            : normalMidStatus;
    }

    /// <summary>
    /// Chooses the action fragment that the clear builders embed in their hint and mid-status
    /// texts.
    /// </summary>
    public static string BuildClearPendingActionText(
        bool isRetry,
        string normalActionText,
        string retryActionText)
    {
        return isRetry ? retryActionText : normalActionText;
    }

    /// <summary>登录操作在「正常 / 重试」两态下的暗示文案（CurrentHint）。</summary>
    public static string BuildLoginPendingHintText(bool isRetry)
    {
        return BuildPendingHint(isRetry,
            AccountCenterOperationCopyPresenter.LoginPendingHint,
            AccountCenterOperationCopyPresenter.LoginPendingHintRetry);
    }

    /// <summary>登录操作在「正常 / 重试」两态下的中间状态文案（SyncStatusText）。</summary>
    public static string BuildLoginPendingMidStatus(bool isRetry)
    {
        // The Login trace is resolved even in the normal state; BuildPendingMidStatus only reads
        // it when isRetry is true.
        return BuildPendingMidStatus(
            isRetry,
            ResolveRetryTraceText(AccountCenterRetryKind.Login),
            AccountCenterOperationCopyPresenter.LoginPendingMid);
    }

    /// <summary>退出操作在「正常 / 重试」两态下的暗示文案（CurrentHint）。</summary>
    public static string BuildLogoutPendingHintText(bool isRetry)
    {
        return BuildPendingHint(isRetry,
            AccountCenterOperationCopyPresenter.LogoutPendingHint,
            AccountCenterOperationCopyPresenter.LogoutPendingHintRetry);
    }

    /// <summary>退出操作在「正常 / 重试」两态下的中间状态文案（SyncStatusText）。</summary>
    public static string BuildLogoutPendingMidStatus(bool isRetry)
    {
        return BuildPendingMidStatus(
            isRetry,
            ResolveRetryTraceText(AccountCenterRetryKind.Logout),
            AccountCenterOperationCopyPresenter.LogoutPendingMid);
    }

    /// <summary>保存偏好操作在「正常 / 重试」两态下的暗示文案（CurrentHint）。</summary>
    public static string BuildSavePreferencesPendingHintText(bool isRetry)
    {
        return BuildPendingHint(isRetry,
            AccountCenterOperationCopyPresenter.SavePreferencesPendingHint,
            AccountCenterOperationCopyPresenter.SavePreferencesPendingHintRetry);
    }

    /// <summary>保存偏好操作在「正常 / 重试」两态下的中间状态文案（SyncStatusText）。</summary>
    public static string BuildSavePreferencesPendingMidStatus(bool isRetry)
    {
        return BuildPendingMidStatus(
            isRetry,
            ResolveRetryTraceText(AccountCenterRetryKind.SavePreferences),
            AccountCenterOperationCopyPresenter.SavePreferencesPendingMid);
    }

    /// <summary>一键清除最近资金操作在「正常 / 重试」两态下的「待动作」描述（拼到 HintText / MidStatus 后）。</summary>
    public static string BuildClearRecentFundsPendingActionText(bool isRetry)
    {
        return BuildClearPendingActionText(isRetry,
            AccountCenterOperationCopyPresenter.ClearRecentPendingAction,
            AccountCenterOperationCopyPresenter.ClearRecentPendingActionRetry);
    }

    /// <summary>一键清除最近资金操作在「正常 / 重试」两态下的暗示文案（CurrentHint）。</summary>
    public static string BuildClearRecentFundsPendingHintText(bool isRetry)
    {
        // Hint is the action fragment, normal or retry, wrapped by FormatPleaseWait. For example,
        // isRetry true wraps ClearRecentPendingActionRetry.
        return AccountCenterOperationCopyPresenter.FormatPleaseWait(BuildClearRecentFundsPendingActionText(isRetry));
    }

    /// <summary>一键清除最近资金操作在「正常 / 重试」两态下的中间状态文案（SyncStatusText）。</summary>
    public static string BuildClearRecentFundsPendingMidStatus(bool isRetry)
    {
        // The normal mid status is always built from the non-retry action fragment, passed as
        // false. In the retry state BuildPendingMidStatus replaces it with the ClearRecentFunds
        // trace wording, so a retry fragment would never be shown here.
        return BuildPendingMidStatus(
            isRetry,
            ResolveRetryTraceText(AccountCenterRetryKind.ClearRecentFunds),
            AccountCenterOperationCopyPresenter.FormatCenterAction(BuildClearRecentFundsPendingActionText(false)));
    }

    /// <summary>一键清除自选资金操作在「正常 / 重试」两态下的「待动作」描述（拼到 HintText / MidStatus 后）。</summary>
    public static string BuildClearFavoriteFundsPendingActionText(bool isRetry)
    {
        return BuildClearPendingActionText(isRetry,
            AccountCenterOperationCopyPresenter.ClearFavoritePendingAction,
            AccountCenterOperationCopyPresenter.ClearFavoritePendingActionRetry);
    }

    /// <summary>一键清除自选资金操作在「正常 / 重试」两态下的暗示文案（CurrentHint）。</summary>
    public static string BuildClearFavoriteFundsPendingHintText(bool isRetry)
    {
        // Same shape as the recent-funds hint: FormatPleaseWait around the favorite-funds action
        // fragment for the given state.
        return AccountCenterOperationCopyPresenter.FormatPleaseWait(BuildClearFavoriteFundsPendingActionText(isRetry));
    }

    /// <summary>一键清除自选资金操作在「正常 / 重试」两态下的中间状态文案（SyncStatusText）。</summary>
    public static string BuildClearFavoriteFundsPendingMidStatus(bool isRetry)
    {
        // As with recent funds, the normal mid status uses the non-retry fragment under
        // FormatCenterAction, and the retry state switches to the ClearFavoriteFunds trace text.
        return BuildPendingMidStatus(
            isRetry,
            ResolveRetryTraceText(AccountCenterRetryKind.ClearFavoriteFunds),
            AccountCenterOperationCopyPresenter.FormatCenterAction(BuildClearFavoriteFundsPendingActionText(false)));
    }

    /// <summary>
    /// Mid status for a retry request that arrives while another operation is still busy.
    /// </summary>
    public static string BuildRetryBusyMidStatus()
    {
        return AccountCenterOperationCopyPresenter.BusyRetryMid;
    }

    /// <summary>
    /// Detail shown when an operation is refused because one is already running. isRetry only picks
    /// between the two constant variants.
    /// </summary>
    public static string BuildOperationBusyDetail(bool isRetry)
    {
        return isRetry
            ? AccountCenterOperationCopyPresenter.BusyDetailRetry
            : AccountCenterOperationCopyPresenter.BusyDetail;
    }

    /// <summary>
    /// Retry hint that goes with the busy detail, chosen by isRetry in the same way.
    /// </summary>
    public static string BuildOperationBusyRetryHint(bool isRetry)
    {
        return isRetry
            ? AccountCenterOperationCopyPresenter.BusyRetryHintRetry
            : AccountCenterOperationCopyPresenter.BusyRetryHint;
    }

    /// <summary>
    /// Mid status that goes with the busy detail, chosen by isRetry in the same way.
    /// </summary>
    public static string BuildOperationBusyMidStatus(bool isRetry)
    {
        return isRetry
            ? AccountCenterOperationCopyPresenter.BusyMidRetry
            : AccountCenterOperationCopyPresenter.BusyMid;
    }

    /// <summary>
    /// Detail shown while an operation is in progress.
    /// </summary>
    public static string BuildOperationRunningDetail()
    {
        return AccountCenterOperationCopyPresenter.Running;
    }

    /// <summary>
    /// Detail, hint and mid status for a retry that has nothing to replay. Each of these three
    /// returns a fixed constant.
    /// </summary>
    public static string BuildRetryUnavailableDetail()
    {
        return AccountCenterOperationCopyPresenter.RetryUnavailableDetail;
    }

    public static string BuildRetryUnavailableRetryHint()
    {
        return AccountCenterOperationCopyPresenter.RetryUnavailableHint;
    }

    public static string BuildRetryUnavailableMidStatus()
    {
        return AccountCenterOperationCopyPresenter.RetryUnavailableMid;
    }

    /// <summary>
    /// Relogin copy set of hint, detail, retry hint and mid status. Each returns a fixed constant
    /// and takes no input.
    /// </summary>
    public static string BuildReloginHintText()
    {
        return AccountCenterOperationCopyPresenter.ReloginHint;
    }

    public static string BuildReloginStatusDetail()
    {
        return AccountCenterOperationCopyPresenter.ReloginDetail;
    }

    public static string BuildReloginRetryHint()
    {
        return AccountCenterOperationCopyPresenter.ReloginRetryHint;
    }

    public static string BuildReloginMidStatus()
    {
        return AccountCenterOperationCopyPresenter.ReloginMid;
    }

    /// <summary>
    /// Reason and hint used when a login retry has no stored request to resend.
    /// </summary>
    public static string BuildRetryLoginMissingRequestReason()
    {
        return AccountCenterOperationCopyPresenter.LoginMissingRequestReason;
    }

    public static string BuildRetryLoginMissingRequestRetryHint()
    {
        return AccountCenterOperationCopyPresenter.LoginMissingRequestHint;
    }

    /// <summary>账户登录/退出/保存偏好 失败分干扰态文案。</summary>

    public static string BuildFailureRetryHint(AccountFailureFeedback feedback)
    {
        // The null check runs before any text is built, so a null feedback throws
        // ArgumentNullException rather than producing a partial string.
        ArgumentNullException.ThrowIfNull(feedback);

        // The four known kinds get fixed reason and recovery phrasing ending in a full-width
        // period. ServerError also appends a trace suffix derived from feedback.Reason. Any other
        // kind returns feedback.RecoveryHint as supplied, with nothing added.
        return feedback.Kind switch
        {
            AccountFailureKind.Timeout => $"{AccountRemoteFailureCopyPresenter.RecoveryTimeout}。",
            AccountFailureKind.Network => $"{AccountRemoteFailureCopyPresenter.ReasonNetwork}，{AccountRemoteFailureCopyPresenter.RecoveryNetwork}。",
            AccountFailureKind.TooManyRequests => $"{AccountRemoteFailureCopyPresenter.ReasonTooMany}，{AccountRemoteFailureCopyPresenter.RecoveryTooMany}。",
            AccountFailureKind.ServerError => $"{AccountRemoteFailureCopyPresenter.RecoveryServer}{BuildFailureTraceSuffix(feedback)}。",
            _ => feedback.RecoveryHint
        };
    }

    public static string BuildLoginFailureHintText(AccountFailureFeedback feedback)
    {
        ArgumentNullException.ThrowIfNull(feedback);

        // Login hint per failure kind. Timeout and Network use the login-flow lead phrases, while
        // TooManyRequests and ServerError start with the login verb. ServerError shows the raw
        // Reason in full-width parentheses. Other kinds go through FormatLoginFlowFailed with the
        // feedback's own reason and recovery hint.
        return feedback.Kind switch
        {
            AccountFailureKind.Timeout => $"{AccountCenterOperationCopyPresenter.LoginFlowTimeoutLead}{AccountRemoteFailureCopyPresenter.TailCheckNetwork}。",
            AccountFailureKind.Network => $"{AccountCenterOperationCopyPresenter.LoginFlowFailedLead}{AccountRemoteFailureCopyPresenter.ReasonNetwork}，{AccountRemoteFailureCopyPresenter.RecoveryNetwork}。",
            AccountFailureKind.TooManyRequests => $"{AccountCenterOperationCopyPresenter.LoginVerb}{AccountRemoteFailureCopyPresenter.ReasonTooMany}，{AccountRemoteFailureCopyPresenter.RecoveryTooMany}。",
            AccountFailureKind.ServerError => $"{AccountCenterOperationCopyPresenter.LoginVerb}{AccountRemoteFailureCopyPresenter.TailServerUnavailable}（{feedback.Reason}），{AccountRemoteFailureCopyPresenter.RecoveryUnknown}。",
            _ => AccountCenterOperationCopyPresenter.FormatLoginFlowFailed(feedback.Reason, feedback.RecoveryHint)
        };
    }

    public static string BuildLoginFailureDetail(AccountFailureFeedback feedback)
    {
        ArgumentNullException.ThrowIfNull(feedback);

        // Every branch goes through FormatLoginFailed. Only the reason text changes: a fixed
        // reason for each known kind, the server-unavailable tail plus the raw Reason in
        // parentheses for ServerError, and feedback.Reason as given for anything else.
        return feedback.Kind switch
        {
            AccountFailureKind.Timeout => AccountCenterOperationCopyPresenter.FormatLoginFailed(AccountRemoteFailureCopyPresenter.ReasonTimeout),
            AccountFailureKind.Network => AccountCenterOperationCopyPresenter.FormatLoginFailed(AccountRemoteFailureCopyPresenter.ReasonNetwork),
            AccountFailureKind.TooManyRequests => AccountCenterOperationCopyPresenter.FormatLoginFailed(AccountRemoteFailureCopyPresenter.ReasonTooMany),
            AccountFailureKind.ServerError => AccountCenterOperationCopyPresenter.FormatLoginFailed($"{AccountRemoteFailureCopyPresenter.TailServerUnavailable}（{feedback.Reason}）"),
            _ => AccountCenterOperationCopyPresenter.FormatLoginFailed(feedback.Reason)
        };
    }

    /// <summary>
    /// Copy used when login falls back to anonymous access.
    /// </summary>
    public static string BuildLoginFallbackFailureDetail()
    {
        return AccountCenterOperationCopyPresenter.LoginFallbackAnonDetail;
    }

    public static string BuildLoginFallbackHintText()
    {
        return AccountCenterOperationCopyPresenter.LoginFallbackAnonHint;
    }

    /// <summary>
    /// A caller-supplied hint wins when it holds any non-whitespace text and is returned trimmed.
    /// Null, empty or whitespace-only input uses the default fallback hint. For example, "  x "
    /// returns "x".
    /// </summary>
    public static string BuildLoginFallbackHintText(string explicitHint)
    {
        return string.IsNullOrWhiteSpace(explicitHint)
            ? BuildLoginFallbackHintText()
            : explicitHint.Trim();
    }

    /// <summary>
    /// Hint shown when login is attempted without credentials.
    /// </summary>
    public static string BuildLoginMissingCredentialsHintText()
    {
        return AccountCenterOperationCopyPresenter.LoginCredentialsRequiredHint;
    }

    /// <summary>
    /// Returns the same missing-request reason constant as BuildRetryLoginMissingRequestReason.
    /// </summary>
    public static string BuildLoginFallbackFailureReason()
    {
        return AccountCenterOperationCopyPresenter.LoginMissingRequestReason;
    }

    /// <summary>
    /// Retry hint and mid status that go with the anonymous login fallback.
    /// </summary>
    public static string BuildLoginFallbackRetryHint()
    {
        return AccountCenterOperationCopyPresenter.LoginFallbackRetryHint;
    }

    public static string BuildLoginFallbackFailureMidStatus()
    {
        return AccountCenterOperationCopyPresenter.LoginFallbackFailureMid;
    }

    /// <summary>账户清除操作（最近资金 / 自选资金）成功/失败文案。</summary>

    public static string BuildClearSuccessMessage(string targetName)
    {
        // The target name is normalized first, so null or blank names reach FormatCleared as the
        // literal 目标项.
        return AccountCenterOperationCopyPresenter.FormatCleared(NormalizeTargetName(targetName));
    }

    public static string BuildClearSuccessHintText(string targetName)
    {
        // Hint form: the shared success message plus a full-width period. The detail below is the
        // same message without the period.
        return $"{BuildClearSuccessMessage(targetName)}。";
    }

    public static string BuildClearSuccessDetail(string targetName)
    {
        return BuildClearSuccessMessage(targetName);
    }

    /// <summary>
    /// Mid status wraps the same success message with FormatCenterAction, so the three success
    /// texts stay consistent.
    /// </summary>
    public static string BuildClearSuccessMidStatus(string targetName)
    {
        return AccountCenterOperationCopyPresenter.FormatCenterAction(BuildClearSuccessMessage(targetName));
    }

    public static string BuildClearFailureMessage(string targetName)
    {
        // The failure message is built once here and reused by the hint, detail and mid-status
        // variants below.
        return AccountCenterOperationCopyPresenter.FormatClearFailed(NormalizeTargetName(targetName));
    }

    public static string BuildClearFailureHintText(string targetName, string reason)
    {
        // Hint puts the normalized reason in full-width parentheses and ends with a period. For
        // example, target " " and reason null give the 目标项 failure message followed by （未知原因）。
        return $"{BuildClearFailureMessage(targetName)}（{NormalizeReason(reason)}）。";
    }

    public static string BuildClearFailureDetail(string targetName, string reason)
    {
        // Detail joins the same message and normalized reason with a full-width colon and adds no
        // final period.
        return $"{BuildClearFailureMessage(targetName)}：{NormalizeReason(reason)}";
    }

    public static string BuildClearFailureRetryHint(string targetName)
    {
        // Retry hint for a failed clear. The target name is normalized the same way as in the
        // messages.
        return AccountCenterOperationCopyPresenter.FormatClearFailRetry(NormalizeTargetName(targetName));
    }

    public static string BuildClearFailureMidStatus(string targetName)
    {
        // Mid status wraps the failure message with FormatCenterAction. No reason is included.
        return AccountCenterOperationCopyPresenter.FormatCenterAction(BuildClearFailureMessage(targetName));
    }

    /// <summary>
    /// "已登录" hint 文案，与 <see cref="BuildLoginSuccessDetail"/> 配对，
    /// 用于登录成功后账户中心 CurrentHint 的收口。
    /// </summary>
    public static string BuildLoginSuccessHintText(string userName)
    {
        // userName goes to the formatter unchanged, with no trim or fallback.
        return AccountCenterOperationCopyPresenter.FormatLoggedIn(userName);
    }

    public static string BuildLoginSuccessDetail(string userName)
    {
        // Detail variant of the login success text. userName is passed through unchanged here as
        // well.
        return AccountCenterOperationCopyPresenter.FormatLoginSuccess(userName);
    }

    /// <summary>
    /// 退出账户成功文案，用于账户中心 CurrentHint 与详情的收口。
    /// </summary>
    public static string BuildLogoutSuccessHintText()
    {
        // Fixed logout success hint with no input. The detail below is another fixed constant.
        return AccountCenterOperationCopyPresenter.LogoutSuccessHint;
    }

    public static string BuildLogoutSuccessDetail()
    {
        return AccountCenterOperationCopyPresenter.LogoutSuccessDetail;
    }

    /// <summary>
    /// 账户中心「切换账户」按钮的纯本地展示文案（hint / 详情 / 中间状态）。
    /// </summary>
    public static string BuildSwitchAccountHintText()
    {
        // Switch-account copy of hint, detail and mid status. Each is a constant and takes no
        // input.
        return AccountCenterOperationCopyPresenter.SwitchAccountHint;
    }

    public static string BuildSwitchAccountDetail()
    {
        return AccountCenterOperationCopyPresenter.SwitchAccountDetail;
    }

    public static string BuildSwitchAccountMidStatus()
    {
        return AccountCenterOperationCopyPresenter.SwitchAccountMid;
    }

    /// <summary>
    /// 账户中心「发起命令」按钮（开户/存取款/交易）当前为纯本地展示路径，真实写入仍待服务端接入。
    /// hint 走「承认按钮执行 → 说明服务端边界」（<c>已打开账号中心。{cmd}需要服务端...</c>）；
    /// 详情 / 中间状态文案对称镜像（<c>{cmd}待接入：等待服务端...</c> / <c>账号中心：{cmd}需服务端...</c>）。
    /// </summary>
    public static string BuildServerCommandPendingHintText(string commandText)
    {
        // Free-text overload: the write scope is inferred from the normalized command text through
        // ResolveServerCommandKind. For example, "存款" maps to FundsWrite and inserts 账户/资金写接口.
        var normalized = NormalizeAccountCommandText(commandText);
        var scope = ResolveServerCommandWriteScope(ResolveServerCommandKind(normalized));
        return $"已打开账号中心。{normalized}需要服务端{scope}，当前客户端不创建本地账户主数据。";
    }

    public static string BuildServerCommandPendingHintText(AccountWorkbenchRoute route)
    {
        // Route overload: the tab name is normalized for display, but the scope comes from
        // route.ServerCommandKind directly and is not re-derived from the text.
        var normalized = NormalizeAccountCommandText(route.TargetTab);
        var scope = ResolveServerCommandWriteScope(route.ServerCommandKind);
        return $"已打开账号中心。{normalized}需要服务端{scope}，当前客户端不创建本地账户主数据。";
    }

    public static string BuildServerCommandPendingDetail(string commandText)
    {
        // Detail uses the same text-to-scope inference as the free-text hint. Blank input becomes
        // 账号操作, which maps to None and so to the broadest 账户/交易/资金写接口 scope.
        var normalized = NormalizeAccountCommandText(commandText);
        var scope = ResolveServerCommandWriteScope(ResolveServerCommandKind(normalized));
        return $"{normalized}待接入：等待服务端{scope}";
    }

    public static string BuildServerCommandPendingDetail(AccountWorkbenchRoute route)
    {
        // Detail for a route, using the route's own command kind for the scope.
        var normalized = NormalizeAccountCommandText(route.TargetTab);
        var scope = ResolveServerCommandWriteScope(route.ServerCommandKind);
        return $"{normalized}待接入：等待服务端{scope}";
    }

    public static string BuildServerCommandPendingMidStatus(string commandText)
    {
        // Mid status with the same inference. Any text not listed in ResolveServerCommandKind
        // falls to TradeWrite, which inserts 账户/交易写接口.
        var normalized = NormalizeAccountCommandText(commandText);
        var scope = ResolveServerCommandWriteScope(ResolveServerCommandKind(normalized));
        return $"账号中心：{normalized}需服务端{scope}";
    }

    public static string BuildServerCommandPendingMidStatus(AccountWorkbenchRoute route)
    {
        // Mid status for a route. The scope again comes from route.ServerCommandKind.
        var normalized = NormalizeAccountCommandText(route.TargetTab);
        var scope = ResolveServerCommandWriteScope(route.ServerCommandKind);
        return $"账号中心：{normalized}需服务端{scope}";
    }

    /// <summary>
    /// 账户中心「查看帮助」按钮的纯本地展示文案（hint / 详情 / 中间状态）。
    /// </summary>
    public static string BuildAccountHelpHintText()
    {
        // Help copy of hint, detail and mid status. Each is a constant and takes no input.
        return AccountCenterOperationCopyPresenter.HelpHint;
    }

    public static string BuildAccountHelpDetail()
    {
        return AccountCenterOperationCopyPresenter.HelpDetail;
    }

    public static string BuildAccountHelpMidStatus()
    {
        return AccountCenterOperationCopyPresenter.HelpMid;
    }

    public static string BuildLoginFailureMidStatus(AccountFailureFeedback feedback)
    {
        ArgumentNullException.ThrowIfNull(feedback);

        // Login mid statuses all start with the 账号中心： prefix and have no final period, unlike the
        // hints. ServerError adds the reason-derived trace suffix, and other kinds show the raw
        // Reason in parentheses.
        return feedback.Kind switch
        {
            AccountFailureKind.Timeout => $"账号中心：登录流程超时，{AccountRemoteFailureCopyPresenter.TailCheckNetwork}",
            AccountFailureKind.Network => $"账号中心：登录流程{AccountRemoteFailureCopyPresenter.ReasonNetwork}，{AccountRemoteFailureCopyPresenter.RecoveryNetwork}",
            AccountFailureKind.TooManyRequests => $"账号中心：登录{AccountRemoteFailureCopyPresenter.ReasonTooMany}，{AccountRemoteFailureCopyPresenter.RecoveryTooMany}",
            AccountFailureKind.ServerError => $"账号中心：登录{AccountRemoteFailureCopyPresenter.RecoveryServer}{BuildFailureTraceSuffix(feedback)}",
            _ => $"账号中心：登录流程失败（{feedback.Reason}）"
        };
    }

    public static string BuildLogoutFailureHintText(AccountFailureFeedback feedback)
    {
        ArgumentNullException.ThrowIfNull(feedback);

        // Logout hint per failure kind, written inline with a full-width period. Unknown kinds
        // show both Reason and RecoveryHint in parentheses.
        return feedback.Kind switch
        {
            AccountFailureKind.Timeout => $"退出流程超时，{AccountRemoteFailureCopyPresenter.TailCheckNetwork}。",
            AccountFailureKind.Network => $"退出流程失败：{AccountRemoteFailureCopyPresenter.ReasonNetwork}，{AccountRemoteFailureCopyPresenter.RecoveryNetwork}。",
            AccountFailureKind.TooManyRequests => $"退出{AccountRemoteFailureCopyPresenter.ReasonTooMany}，{AccountRemoteFailureCopyPresenter.RecoveryTooMany}。",
            AccountFailureKind.ServerError => $"退出{AccountRemoteFailureCopyPresenter.TailServerUnavailable}（{feedback.Reason}），{AccountRemoteFailureCopyPresenter.RecoveryUnknown}。",
            _ => $"退出流程失败（{feedback.Reason}，{feedback.RecoveryHint}）。"
        };
    }

    public static string BuildLogoutFailureDetail(AccountFailureFeedback feedback)
    {
        ArgumentNullException.ThrowIfNull(feedback);

        // Logout detail is always 退出失败： followed by a reason: the fixed reason for each known
        // kind, or feedback.Reason for others.
        return feedback.Kind switch
        {
            AccountFailureKind.Timeout => $"退出失败：{AccountRemoteFailureCopyPresenter.ReasonTimeout}",
            AccountFailureKind.Network => $"退出失败：{AccountRemoteFailureCopyPresenter.ReasonNetwork}",
            AccountFailureKind.TooManyRequests => $"退出失败：{AccountRemoteFailureCopyPresenter.ReasonTooMany}",
            AccountFailureKind.ServerError => $"退出失败：{AccountRemoteFailureCopyPresenter.TailServerUnavailable}（{feedback.Reason}）",
            _ => $"退出失败：{feedback.Reason}"
        };
    }

    public static string BuildLogoutFailureMidStatus(AccountFailureFeedback feedback)
    {
        ArgumentNullException.ThrowIfNull(feedback);

        // Logout mid status with the same shape as the login mid status, using the 账号中心： prefix, a
        // ServerError trace suffix and the raw Reason for unknown kinds.
        return feedback.Kind switch
        {
            AccountFailureKind.Timeout => $"账号中心：退出流程超时，{AccountRemoteFailureCopyPresenter.TailCheckNetwork}",
            AccountFailureKind.Network => $"账号中心：退出流程{AccountRemoteFailureCopyPresenter.ReasonNetwork}，{AccountRemoteFailureCopyPresenter.RecoveryNetwork}",
            AccountFailureKind.TooManyRequests => $"账号中心：退出{AccountRemoteFailureCopyPresenter.ReasonTooMany}，{AccountRemoteFailureCopyPresenter.RecoveryTooMany}",
            AccountFailureKind.ServerError => $"账号中心：退出{AccountRemoteFailureCopyPresenter.RecoveryServer}{BuildFailureTraceSuffix(feedback)}",
            _ => $"账号中心：退出流程失败（{feedback.Reason}）"
        };
    }

    /// <summary>
    /// 账户中心「本地保存偏好」成功文案。
    /// Hint 走「承认对象 → 结果」，详情走「结果（操作结束）」。
    /// </summary>
    public static string BuildSavePreferencesLocalSuccessHintText()
    {
        // Hint and detail differ only in the trailing full-width period.
        return "本地偏好已保存。";
    }

    public static string BuildSavePreferencesLocalSuccessDetail()
    {
        return "本地偏好已保存";
    }

    public static string BuildSavePreferencesFailureHintText(AccountFailureFeedback feedback, bool isRemoteSyncFailure)
    {
        ArgumentNullException.ThrowIfNull(feedback);

        // When the local save worked but remote sync failed, every branch starts by stating that
        // local preferences were saved. Only then does it give the failure for the known kind, or
        // the unknown-reason copy with Reason and RecoveryHint.
        if (isRemoteSyncFailure)
        {
            return feedback.Kind switch
            {
                AccountFailureKind.Timeout => $"本地偏好已保存，但远端同步超时，{AccountRemoteFailureCopyPresenter.TailCheckNetwork}。",
                AccountFailureKind.Network => $"本地偏好已保存，但远端同步失败：{AccountRemoteFailureCopyPresenter.ReasonNetwork}，{AccountRemoteFailureCopyPresenter.RecoveryNetwork}。",
                AccountFailureKind.TooManyRequests => $"本地偏好已保存，但远端同步{AccountRemoteFailureCopyPresenter.ReasonTooMany}，{AccountRemoteFailureCopyPresenter.RecoveryTooMany}。",
                AccountFailureKind.ServerError => $"本地偏好已保存，但远端同步{AccountRemoteFailureCopyPresenter.TailServerUnavailable}（{feedback.Reason}），{AccountRemoteFailureCopyPresenter.RecoveryUnknown}。",
                _ => $"本地偏好已保存，但{AccountRemoteFailureCopyPresenter.ReasonUnknown}（{feedback.Reason}，{feedback.RecoveryHint}）。"
            };
        }

        // Non-sync failures describe the save itself as failed, with the same per-kind phrasing
        // pattern.
        return feedback.Kind switch
        {
            AccountFailureKind.Timeout => $"保存偏好超时，{AccountRemoteFailureCopyPresenter.TailCheckNetwork}。",
            AccountFailureKind.Network => $"保存偏好失败：{AccountRemoteFailureCopyPresenter.ReasonNetwork}，{AccountRemoteFailureCopyPresenter.RecoveryNetwork}。",
            AccountFailureKind.TooManyRequests => $"保存偏好{AccountRemoteFailureCopyPresenter.ReasonTooMany}，{AccountRemoteFailureCopyPresenter.RecoveryTooMany}。",
            AccountFailureKind.ServerError => $"保存偏好{AccountRemoteFailureCopyPresenter.TailServerUnavailable}（{feedback.Reason}），{AccountRemoteFailureCopyPresenter.RecoveryUnknown}。",
            _ => $"保存偏好失败（{feedback.Reason}，{feedback.RecoveryHint}）。"
        };
    }

    public static string BuildSavePreferencesFailureDetail(AccountFailureFeedback feedback, bool isRemoteSyncFailure)
    {
        ArgumentNullException.ThrowIfNull(feedback);

        // Sync-failure details keep the local-saved lead for every kind. Unknown kinds use the
        // unknown-reason copy followed by a colon and the raw Reason.
        if (isRemoteSyncFailure)
        {
            return feedback.Kind switch
            {
                AccountFailureKind.Timeout => $"本地偏好已保存，远端同步失败：{AccountRemoteFailureCopyPresenter.ReasonTimeout}",
                AccountFailureKind.Network => $"本地偏好已保存，远端同步失败：{AccountRemoteFailureCopyPresenter.ReasonNetwork}",
                AccountFailureKind.TooManyRequests => $"本地偏好已保存，远端同步失败：{AccountRemoteFailureCopyPresenter.ReasonTooMany}",
                AccountFailureKind.ServerError => $"本地偏好已保存，远端同步失败：{AccountRemoteFailureCopyPresenter.TailServerUnavailable}（{feedback.Reason}）",
                _ => $"本地偏好已保存，{AccountRemoteFailureCopyPresenter.ReasonUnknown}：{feedback.Reason}"
            };
        }

        // Plain save-failure detail is 保存偏好失败： plus the kind's reason, or feedback.Reason.
        return feedback.Kind switch
        {
            AccountFailureKind.Timeout => $"保存偏好失败：{AccountRemoteFailureCopyPresenter.ReasonTimeout}",
            AccountFailureKind.Network => $"保存偏好失败：{AccountRemoteFailureCopyPresenter.ReasonNetwork}",
            AccountFailureKind.TooManyRequests => $"保存偏好失败：{AccountRemoteFailureCopyPresenter.ReasonTooMany}",
            AccountFailureKind.ServerError => $"保存偏好失败：{AccountRemoteFailureCopyPresenter.TailServerUnavailable}（{feedback.Reason}）",
            _ => $"保存偏好失败：{feedback.Reason}"
        };
    }

    public static string BuildSavePreferencesFailureMidStatus(AccountFailureFeedback feedback)
    {
        ArgumentNullException.ThrowIfNull(feedback);

        // The save mid status takes no isRemoteSyncFailure flag, so sync and non-sync failures
        // share one wording.
        return feedback.Kind switch
        {
            AccountFailureKind.Timeout => $"账号中心：保存偏好超时，{AccountRemoteFailureCopyPresenter.TailCheckNetwork}",
            AccountFailureKind.Network => $"账号中心：保存偏好{AccountRemoteFailureCopyPresenter.ReasonNetwork}，{AccountRemoteFailureCopyPresenter.RecoveryNetwork}",
            AccountFailureKind.TooManyRequests => $"账号中心：保存偏好{AccountRemoteFailureCopyPresenter.ReasonTooMany}，{AccountRemoteFailureCopyPresenter.RecoveryTooMany}",
            AccountFailureKind.ServerError => $"账号中心：保存偏好{AccountRemoteFailureCopyPresenter.RecoveryServer}{BuildFailureTraceSuffix(feedback)}",
            _ => $"账号中心：保存偏好失败（{feedback.Reason}）"
        };
    }

    /// <summary>
    /// 账户中心「保存偏好」已远端同步成功文案。
    /// Hint 走「承认远端已同步 → 可选 追踪段」，详情走「结果 + 可选 追踪段」。
    /// </summary>
    public static string BuildSavePreferencesRemoteSuccessHintText(string traceSuffix)
    {
        // A null suffix becomes empty and any other value is trimmed, then inserted directly
        // before the period. An empty suffix simply ends the sentence after 远端.
        return $"本地偏好已保存，并已同步到远端{NormalizeTraceSuffix(traceSuffix)}。";
    }

    public static string BuildSavePreferencesRemoteSuccessDetail(string traceSuffix)
    {
        return $"偏好已同步远端{NormalizeTraceSuffix(traceSuffix)}";
    }

    /// <summary>
    /// 账户中心「保存偏好」已远端同步但快照回拉延后的兜底文案。
    /// 写入已远端同步，仅快照回拉暂未触发，需要下一轮快照刷新再校准。
    /// </summary>
    public static string BuildSavePreferencesRemoteFallbackHintText(string traceSuffix)
    {
        // Same lead as the remote success hint, followed by the note that the snapshot pull-back
        // is delayed and will be corrected automatically.
        return $"本地偏好已保存，并已同步到远端{NormalizeTraceSuffix(traceSuffix)}；快照回拉延后，稍后将自动校准。";
    }

    public static string BuildSavePreferencesRemoteFallbackDetail(string traceSuffix)
    {
        return $"偏好已同步远端{NormalizeTraceSuffix(traceSuffix)}；快照回拉延后";
    }

    /// <summary>
    /// Fixed retry hint that goes with the delayed-snapshot fallback and points the user to a
    /// manual refresh.
    /// </summary>
    public static string BuildSavePreferencesRemoteFallbackRetryHint()
    {
        return "若需立即一致，请手动刷新资产页或账户报表。";
    }

    /// <summary>
    /// Detail for a save made without a signed-in account; nothing is sent to the remote.
    /// </summary>
    public static string BuildSavePreferencesAnonymousSuccessDetail()
    {
        return "本地偏好已保存（匿名访问，未同步远端）";
    }

    private static string NormalizeTargetName(string targetName)
    {
        // Null and whitespace-only names both fall back to the literal 目标项. Other names are
        // returned trimmed.
        var normalized = targetName?.Trim() ?? string.Empty;
        return string.IsNullOrWhiteSpace(normalized) ? "目标项" : normalized;
    }

    private static string NormalizeReason(string reason)
    {
        // Null and whitespace-only reasons both become 未知原因. Other reasons are returned trimmed.
        var normalized = reason?.Trim() ?? string.Empty;
        return string.IsNullOrWhiteSpace(normalized) ? "未知原因" : normalized;
    }

    private static string BuildFailureTraceSuffix(AccountFailureFeedback feedback)
    {
        // The ServerError trace suffix is derived from the feedback's Reason text by
        // AccountRemoteFeedbackPresenter.
        return AccountRemoteFeedbackPresenter.BuildInlineTraceSuffixFromReason(feedback.Reason);
    }

    private static string NormalizeTraceSuffix(string traceSuffix)
    {
        // Only trims. Unlike the other normalizers it has no fallback word, so blank input stays
        // empty.
        return traceSuffix?.Trim() ?? string.Empty;
    }

    /// <summary>
    /// 账户中心「发起命令」按钮 commandText 规范化：空 → "账号操作" 兜底。
    /// </summary>
    private static string NormalizeAccountCommandText(string commandText)
    {
        // Blank command text becomes 账号操作. That value then maps to the None kind in
        // ResolveServerCommandKind, so empty input gets the widest write scope.
        var normalized = commandText?.Trim() ?? string.Empty;
        return string.IsNullOrWhiteSpace(normalized) ? "账号操作" : normalized;
    }

    private static AccountWorkbenchServerCommandKind ResolveServerCommandKind(string command)
    {
        // Exact string match after trimming. Only these listed texts are recognized, and every
        // other command, including any unlisted text, is treated as a trade write.
        return command switch
        {
            "新建账户" => AccountWorkbenchServerCommandKind.AccountCreate,
            "存款" or "取款" => AccountWorkbenchServerCommandKind.FundsWrite,
            "账号操作" => AccountWorkbenchServerCommandKind.None,
            _ => AccountWorkbenchServerCommandKind.TradeWrite
        };
    }

    private static string ResolveServerCommandWriteScope(AccountWorkbenchServerCommandKind serverCommandKind)
    {
        // Turns a command kind into the write-interface phrase inserted in the server-command
        // texts. None lists all three scopes, and any kind not named here falls to the
        // account/trade phrase.
        return serverCommandKind switch
        {
            AccountWorkbenchServerCommandKind.AccountCreate => "账户写接口",
            AccountWorkbenchServerCommandKind.FundsWrite => "账户/资金写接口",
            AccountWorkbenchServerCommandKind.None => "账户/交易/资金写接口",
            _ => "账户/交易写接口"
        };
    }
}
