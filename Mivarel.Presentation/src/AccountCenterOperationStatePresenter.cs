/*
 * Maps each account-center outcome (login, logout, account switch, and local, remote or anonymous
 * preference saves) to a state plan holding hint, retry kind, detail, tone and an optional retry
 * hint and mid-status. Every text comes from AccountCenterOperationTextHelper; the methods here
 * only choose which helper call, tone and retry kind apply. Failure builders throw on null
 * feedback before any text is built, and those taking isRetry swap the kind-specific mid-status
 * for a shared retry mid-status keyed by retry kind and failure reason.
 */
namespace Mivarel.Presentation;

public static class AccountCenterOperationStatePresenter
{
    /// <summary>
    /// The initial texts are exposed here so the UI state can seed and reset itself from the same
    /// source.
    /// </summary>
    public static string BuildInitialHintText() =>
        AccountCenterOperationTextHelper.BuildInitialHintText();

    public static string BuildInitialOperationStatusText() =>
        AccountCenterOperationTextHelper.BuildInitialOperationStatusText();

    /// <summary>
    /// RetryKind is Login even on success, and MidStatus falls to its null default; userName feeds
    /// both hint and detail without checks here.
    /// </summary>
    public static AccountCenterOperationStatePlan BuildLoginSuccess(string userName)
    {
        return new AccountCenterOperationStatePlan(
            AccountCenterOperationTextHelper.BuildLoginSuccessHintText(userName),
            AccountCenterRetryKind.Login,
            AccountCenterOperationTextHelper.BuildLoginSuccessDetail(userName),
            AccountOperationStatusTone.Success);
    }

    /// <summary>
    /// On retry the mid-status comes from the shared retry builder with Login and feedback.Reason;
    /// a first attempt uses the login-specific mid-status built from the whole feedback.
    /// </summary>
    public static AccountCenterOperationStatePlan BuildLoginFailure(AccountFailureFeedback feedback, bool isRetry)
    {
        // Checked first so a null feedback fails here rather than inside a text helper or when
        // feedback.Reason is read.
        ArgumentNullException.ThrowIfNull(feedback);
        return new AccountCenterOperationStatePlan(
            AccountCenterOperationTextHelper.BuildLoginFailureHintText(feedback),
            AccountCenterRetryKind.Login,
            AccountCenterOperationTextHelper.BuildLoginFailureDetail(feedback),
            AccountOperationStatusTone.Error,
            AccountCenterOperationTextHelper.BuildFailureRetryHint(feedback),
            isRetry
                ? AccountCenterOperationTextHelper.BuildRetryFailureMidStatus(AccountCenterRetryKind.Login, feedback.Reason)
                : AccountCenterOperationTextHelper.BuildLoginFailureMidStatus(feedback));
    }

    /// <summary>
    /// HintText is null and no retry hint or mid-status is set, yet RetryKind is still Logout.
    /// </summary>
    public static AccountCenterOperationStatePlan BuildLogoutSuccess()
    {
        return new AccountCenterOperationStatePlan(
            null,
            AccountCenterRetryKind.Logout,
            AccountCenterOperationTextHelper.BuildLogoutSuccessDetail(),
            AccountOperationStatusTone.Success);
    }

    /// <summary>
    /// Mirrors the login failure plan with Logout as the retry kind and logout-specific texts.
    /// </summary>
    public static AccountCenterOperationStatePlan BuildLogoutFailure(AccountFailureFeedback feedback, bool isRetry)
    {
        ArgumentNullException.ThrowIfNull(feedback);
        return new AccountCenterOperationStatePlan(
            AccountCenterOperationTextHelper.BuildLogoutFailureHintText(feedback),
            AccountCenterRetryKind.Logout,
            AccountCenterOperationTextHelper.BuildLogoutFailureDetail(feedback),
            AccountOperationStatusTone.Error,
            AccountCenterOperationTextHelper.BuildFailureRetryHint(feedback),
            isRetry
                ? AccountCenterOperationTextHelper.BuildRetryFailureMidStatus(AccountCenterRetryKind.Logout, feedback.Reason)
                : AccountCenterOperationTextHelper.BuildLogoutFailureMidStatus(feedback));
    }

    /// <summary>
    /// Only plan with RetryKind None, so a UI state holding this kind reports no retry action; the
    /// mid-status is passed explicitly alongside a null retry hint.
    /// </summary>
    public static AccountCenterOperationStatePlan BuildSwitchAccountReady()
    {
        return new AccountCenterOperationStatePlan(
            AccountCenterOperationTextHelper.BuildSwitchAccountHintText(),
            AccountCenterRetryKind.None,
            AccountCenterOperationTextHelper.BuildSwitchAccountDetail(),
            AccountOperationStatusTone.Success,
            null,
            AccountCenterOperationTextHelper.BuildSwitchAccountMidStatus());
    }

    /// <summary>
    /// Local success sets hint and detail but no retry hint or mid-status.
    /// </summary>
    public static AccountCenterOperationStatePlan BuildSavePreferencesLocalSuccess()
    {
        return new AccountCenterOperationStatePlan(
            AccountCenterOperationTextHelper.BuildSavePreferencesLocalSuccessHintText(),
            AccountCenterRetryKind.SavePreferences,
            AccountCenterOperationTextHelper.BuildSavePreferencesLocalSuccessDetail(),
            AccountOperationStatusTone.Success);
    }

    /// <summary>
    /// traceSuffix is passed to hint and detail in both branches, and snapshotReloadFallback picks
    /// the variant: true gives the fallback hint, fallback detail and a fallback retry hint, while
    /// false gives the success hint and detail with a null retry hint. Neither branch sets a
    /// mid-status.
    /// </summary>
    public static AccountCenterOperationStatePlan BuildSavePreferencesRemoteSuccess(
        string traceSuffix,
        bool snapshotReloadFallback)
    {
        return new AccountCenterOperationStatePlan(
            snapshotReloadFallback
                ? AccountCenterOperationTextHelper.BuildSavePreferencesRemoteFallbackHintText(traceSuffix)
                : AccountCenterOperationTextHelper.BuildSavePreferencesRemoteSuccessHintText(traceSuffix),
            AccountCenterRetryKind.SavePreferences,
            snapshotReloadFallback
                ? AccountCenterOperationTextHelper.BuildSavePreferencesRemoteFallbackDetail(traceSuffix)
                : AccountCenterOperationTextHelper.BuildSavePreferencesRemoteSuccessDetail(traceSuffix),
            AccountOperationStatusTone.Success,
            snapshotReloadFallback
                ? AccountCenterOperationTextHelper.BuildSavePreferencesRemoteFallbackRetryHint()
                : null);
    }

    /// <summary>
    /// Remote failure passes isRemoteSyncFailure true because the local save has already
    /// happened. It has no isRetry and sets no mid-status.
    /// </summary>
    public static AccountCenterOperationStatePlan BuildSavePreferencesRemoteFailure(AccountFailureFeedback feedback)
    {
        ArgumentNullException.ThrowIfNull(feedback);
        return new AccountCenterOperationStatePlan(
            AccountCenterOperationTextHelper.BuildSavePreferencesFailureHintText(feedback, isRemoteSyncFailure: true),
            AccountCenterRetryKind.SavePreferences,
            AccountCenterOperationTextHelper.BuildSavePreferencesFailureDetail(feedback, isRemoteSyncFailure: true),
            AccountOperationStatusTone.Error,
            AccountCenterOperationTextHelper.BuildFailureRetryHint(feedback));
    }

    /// <summary>
    /// Anonymous success has no hint, retry hint or mid-status, only a detail.
    /// </summary>
    public static AccountCenterOperationStatePlan BuildSavePreferencesAnonymousSuccess()
    {
        return new AccountCenterOperationStatePlan(
            null,
            AccountCenterRetryKind.SavePreferences,
            AccountCenterOperationTextHelper.BuildSavePreferencesAnonymousSuccessDetail(),
            AccountOperationStatusTone.Success);
    }

    /// <summary>
    /// isRemoteSyncFailure is false here, unlike the remote failure path, so the texts do not
    /// claim a local save.
    /// </summary>
    public static AccountCenterOperationStatePlan BuildSavePreferencesFailure(AccountFailureFeedback feedback, bool isRetry)
    {
        ArgumentNullException.ThrowIfNull(feedback);
        return new AccountCenterOperationStatePlan(
            AccountCenterOperationTextHelper.BuildSavePreferencesFailureHintText(feedback, isRemoteSyncFailure: false),
            AccountCenterRetryKind.SavePreferences,
            AccountCenterOperationTextHelper.BuildSavePreferencesFailureDetail(feedback, isRemoteSyncFailure: false),
            AccountOperationStatusTone.Error,
            AccountCenterOperationTextHelper.BuildFailureRetryHint(feedback),
            isRetry
                ? AccountCenterOperationTextHelper.BuildRetryFailureMidStatus(AccountCenterRetryKind.SavePreferences, feedback.Reason)
                : AccountCenterOperationTextHelper.BuildSavePreferencesFailureMidStatus(feedback));
    }
}

/// <summary>
/// HintText is nullable and the two trailing members are optional, so builders can omit what a plan
/// does not set; RetryHint and MidStatus default to null when not passed.
/// </summary>
public sealed record AccountCenterOperationStatePlan(
    string? HintText,
    AccountCenterRetryKind RetryKind,
    string Detail,
    AccountOperationStatusTone Tone,
    string? RetryHint = null,
    string? MidStatus = null);
