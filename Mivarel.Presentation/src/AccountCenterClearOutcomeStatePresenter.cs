/*
 * Turns the result of a clear operation into an outcome plan holding display texts, a status tone
 * and the retry kind. AccountCenterOperationTextHelper builds each text from the target name and,
 * on failure, the failure reason.
 */
namespace Mivarel.Presentation;

public static class AccountCenterClearOutcomePresenter
{
    /// <summary>
    /// On success the tone is Success and RetryHint is null, so the plan offers no retry prompt.
    /// </summary>
    public static AccountCenterClearOutcomePlan BuildSuccess(AccountCenterRetryKind retryKind, bool isRetry, string targetName)
    {
        return new AccountCenterClearOutcomePlan(
            HintText: AccountCenterOperationTextHelper.BuildClearSuccessHintText(targetName),
            RetryKind: retryKind,
            Detail: AccountCenterOperationTextHelper.BuildClearSuccessDetail(targetName),
            Tone: AccountOperationStatusTone.Success,
            RetryHint: null,
            MidStatus: AccountCenterOperationTextHelper.BuildClearSuccessMidStatus(targetName));
    }

    /// <summary>
    /// On failure the tone is Error and a retry hint is always set. Only MidStatus depends on
    /// isRetry: a retry uses the retry-kind status with the failure reason, and a first attempt
    /// uses the target-based clear failure status.
    /// </summary>
    public static AccountCenterClearOutcomePlan BuildFailure(
        AccountCenterRetryKind retryKind,
        bool isRetry,
        string targetName,
        string failureReason)
    {
        return new AccountCenterClearOutcomePlan(
            HintText: AccountCenterOperationTextHelper.BuildClearFailureHintText(targetName, failureReason),
            RetryKind: retryKind,
            Detail: AccountCenterOperationTextHelper.BuildClearFailureDetail(targetName, failureReason),
            Tone: AccountOperationStatusTone.Error,
            RetryHint: AccountCenterOperationTextHelper.BuildClearFailureRetryHint(targetName),
            MidStatus: isRetry
                ? AccountCenterOperationTextHelper.BuildRetryFailureMidStatus(retryKind, failureReason)
                : AccountCenterOperationTextHelper.BuildClearFailureMidStatus(targetName));
    }
}

/// <summary>
/// RetryHint is nullable because BuildSuccess leaves it null and BuildFailure fills it.
/// </summary>
public sealed record AccountCenterClearOutcomePlan(
    string HintText,
    AccountCenterRetryKind RetryKind,
    string Detail,
    AccountOperationStatusTone Tone,
    string? RetryHint,
    string MidStatus);
