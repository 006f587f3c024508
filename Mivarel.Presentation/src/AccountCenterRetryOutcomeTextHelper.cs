/*
 * Builds the detail text, tone and retry hint shown after a retry-capable operation finishes, and
 * the tone is fixed to Success or Error by which method is called. The detail wording comes from
 * AccountCenterOperationTextHelper, which is given the isRetry flag and the kind along with the
 * caller's detail.
 */
namespace Mivarel.Presentation;

public static class AccountCenterRetryOutcomeTextHelper
{
    public static AccountCenterRetryOutcomeTextPlan BuildSuccess(
        AccountCenterRetryKind retryKind,
        bool isRetry,
        string detail,
        string? retryHint = null)
    {
        return new AccountCenterRetryOutcomeTextPlan(
            Detail: AccountCenterOperationTextHelper.BuildRetrySuccessDetail(
                isRetry,
                retryKind,
                detail),
            Tone: AccountOperationStatusTone.Success,
            RetryHint: retryHint);
    }

    /// <summary>
    /// Failure requires a retry hint, while success defaults it to null.
    /// </summary>
    public static AccountCenterRetryOutcomeTextPlan BuildFailure(
        AccountCenterRetryKind retryKind,
        bool isRetry,
        string detail,
        string retryHint)
    {
        return new AccountCenterRetryOutcomeTextPlan(
            Detail: AccountCenterOperationTextHelper.BuildRetryFailureDetail(
                isRetry,
                retryKind,
                detail),
            Tone: AccountOperationStatusTone.Error,
            RetryHint: retryHint);
    }
}

public sealed record AccountCenterRetryOutcomeTextPlan(
    string Detail,
    AccountOperationStatusTone Tone,
    string? RetryHint);
