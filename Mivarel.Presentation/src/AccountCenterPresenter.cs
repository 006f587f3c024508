/*
 * Turns an account session, the recent and favorite fund lists and saved preferences into one
 * AccountCenterState for display. One Build call picks each text field either from a caller
 * override, trimmed, or from a default chosen by whether an operation is running, whether the user
 * is logged in and which status tone applies. The tone is settled before the retry hint and the
 * retry trace suffix, because both depend on whether it is Error.
 */
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

public sealed class AccountCenterPresenter
{
    public AccountCenterState Build(
        AccountSessionState session,
        IReadOnlyList<RecentFundViewRecord> recentFunds,
        IReadOnlyList<FavoriteFundRecord> favoriteFunds,
        AccountPreferences preferences,
        string? hintTextOverride = null,
        bool isOperationInProgress = false,
        string? operationStatusTextOverride = null,
        AccountOperationStatusTone? operationStatusToneOverride = null,
        string? operationRetryHintOverride = null,
        bool canRetryLastOperation = false,
        string? retryOperationButtonTextOverride = null,
        string? retryOperationTraceTextOverride = null,
        string? realtimeModeTextOverride = null)
    {
        // The four required inputs are checked first. The text overrides may be null, and null or
        // whitespace means the default is used.
        ArgumentNullException.ThrowIfNull(session);
        ArgumentNullException.ThrowIfNull(recentFunds);
        ArgumentNullException.ThrowIfNull(favoriteFunds);
        ArgumentNullException.ThrowIfNull(preferences);

        // An operation in progress outranks login state, so a logged-in user in the middle of an
        // operation still gets the in-progress hint.
        var defaultHint = isOperationInProgress
            ? AccountCenterOperationCopyPresenter.OpInProgressHint
            : session.IsLoggedIn
                ? AccountStatusCopyPresenter.AccountSynced
                : AccountStatusCopyPresenter.AnonymousContinue;
        // A blank override (null, empty or only spaces) falls back to the default, and any other
        // override is trimmed, so "  Saved " becomes "Saved". Every text override below follows
        // the same rule.
        var hintText = string.IsNullOrWhiteSpace(hintTextOverride)
            ? defaultHint
            : hintTextOverride.Trim();
        var defaultStatus = isOperationInProgress
            ? AccountCenterOperationCopyPresenter.RecentOpInProgress
            : AccountStatusCopyPresenter.RecentOpsEmpty;
        var operationStatusText = string.IsNullOrWhiteSpace(operationStatusTextOverride)
            ? defaultStatus
            : operationStatusTextOverride.Trim();
        // An explicit tone wins even when it disagrees with isOperationInProgress. The flag picks
        // Progress or Default only when no tone is given.
        var operationStatusTone = operationStatusToneOverride ?? (isOperationInProgress
            ? AccountOperationStatusTone.Progress
            : AccountOperationStatusTone.Default);
        // Only an Error tone gets a default retry hint. Any other tone gets an empty string unless
        // the caller overrides it.
        var defaultRetryHint = operationStatusTone == AccountOperationStatusTone.Error
            ? AccountCenterOperationCopyPresenter.ErrorRetryHintDefault
            : string.Empty;
        var operationRetryHint = string.IsNullOrWhiteSpace(operationRetryHintOverride)
            ? defaultRetryHint
            : operationRetryHintOverride.Trim();
        var retryOperationButtonText = string.IsNullOrWhiteSpace(retryOperationButtonTextOverride)
            ? AccountStatusCopyPresenter.RetryLastFailed
            : retryOperationButtonTextOverride.Trim();
        var retryOperationTraceText = string.IsNullOrWhiteSpace(retryOperationTraceTextOverride)
            ? string.Empty
            : retryOperationTraceTextOverride.Trim();
        // The trace suffix needs all three conditions: an Error tone, a retryable last operation
        // and a non-blank trace. For example, an Error tone with canRetryLastOperation false
        // leaves the status text as chosen above.
        if (operationStatusTone == AccountOperationStatusTone.Error
            && canRetryLastOperation
            && !string.IsNullOrWhiteSpace(retryOperationTraceText))
        {
            operationStatusText = AccountCenterOperationCopyPresenter.FormatRetryTraceSuffix(
                operationStatusText,
                retryOperationTraceText);
        }
        var realtimeModeText = string.IsNullOrWhiteSpace(realtimeModeTextOverride)
            ? AccountStatusCopyPresenter.RealtimeModeUnset
            : realtimeModeTextOverride.Trim();

        // The fund lists are passed through as received. The session label comes from login state
        // alone, not from the hint chosen above.
        return new AccountCenterState(
            session.IsLoggedIn,
            AccountStatusCopyPresenter.ResolveSessionLabel(session.IsLoggedIn),
            hintText,
            operationStatusText,
            operationStatusTone,
            operationRetryHint,
            retryOperationButtonText,
            canRetryLastOperation,
            isOperationInProgress,
            session.UserName,
            session.UserId,
            session.LoginId,
            session.AuthCode,
            session.SpecialAuth,
            session.ConnectionText,
            realtimeModeText,
            recentFunds,
            favoriteFunds,
            preferences.RememberUsername,
            preferences.AutoLogin,
            preferences.AppNodeBaseUrlOverride,
            preferences.VersionOverride);
    }
}
