/*
 * Describes how a clear request is dispatched: whether it is handled, whether it is a retry, which
 * target it goes to, and the pending hint and status text to show.
 */
namespace Mivarel.Presentation;

public sealed record AccountCenterClearDispatchPlan(
    bool IsHandled,
    bool IsRetry,
    AccountCenterRetryKind RetryKind,
    AccountCenterClearDispatchTarget Target,
    string TargetName,
    string PendingHintText,
    string PendingMidStatus)
{
    /// <summary>
    /// Create always sets IsHandled to true and passes every other value through unchanged.
    /// </summary>
    public static AccountCenterClearDispatchPlan Create(
        AccountCenterRetryKind retryKind,
        bool isRetry,
        AccountCenterClearDispatchTarget target,
        string targetName,
        string pendingHintText,
        string pendingMidStatus)
        => new(true, isRetry, retryKind, target, targetName, pendingHintText, pendingMidStatus);

    /// <summary>
    /// Keeps only the retry kind. IsHandled and IsRetry are false, the target is Unavailable, and
    /// the name and both texts are empty strings.
    /// </summary>
    public static AccountCenterClearDispatchPlan Unavailable(AccountCenterRetryKind retryKind)
        => new(false, false, retryKind, AccountCenterClearDispatchTarget.Unavailable, string.Empty, string.Empty, string.Empty);
}
