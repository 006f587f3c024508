/*
 * Builds the progress plans for an operation that is running or refused as busy; the running plan
 * reuses the hint and mid-status taken from a pending plan, while the busy plan derives its texts
 * from the retry flag.
 */
namespace Mivarel.Presentation;

public static class AccountCenterOperationProgressPresenter
{
    public static AccountCenterOperationProgressPlan BuildRunning(string pendingHint, string pendingMidStatus)
    {
        return new AccountCenterOperationProgressPlan(
            pendingHint,
            AccountCenterOperationTextHelper.BuildOperationRunningDetail(),
            AccountOperationStatusTone.Running,
            null,
            pendingMidStatus);
    }

    /// <summary>
    /// Busy uses the Error tone and leaves HintText null, the only plan in this file without a
    /// hint.
    /// </summary>
    public static AccountCenterOperationProgressPlan BuildBusy(bool isRetry)
    {
        return new AccountCenterOperationProgressPlan(
            null,
            AccountCenterOperationTextHelper.BuildOperationBusyDetail(isRetry),
            AccountOperationStatusTone.Error,
            AccountCenterOperationTextHelper.BuildOperationBusyRetryHint(isRetry),
            AccountCenterOperationTextHelper.BuildOperationBusyMidStatus(isRetry));
    }
}

public sealed record AccountCenterOperationProgressPlan(
    string? HintText,
    string Detail,
    AccountOperationStatusTone Tone,
    string? RetryHint,
    string MidStatus);
