/*
 * Assembles status text for the retry flow. The two cases where a retry cannot proceed get full
 * plans with a detail, Error tone, a mid status and a retry hint, while the busy, dispatching,
 * button and trace states get single strings. Every string is delegated to
 * AccountCenterOperationTextHelper, so this class only chooses which helper calls to combine.
 */
namespace Mivarel.Presentation;

public static class AccountCenterRetryStatusTextHelper
{
    public static AccountCenterRetryStatusTextPlan BuildUnavailable()
    {
        var detail = AccountCenterOperationTextHelper.BuildRetryUnavailableDetail();
        var midStatus = AccountCenterOperationTextHelper.BuildRetryUnavailableMidStatus();
        var retryHint = AccountCenterOperationTextHelper.BuildRetryUnavailableRetryHint();
        return new AccountCenterRetryStatusTextPlan(
            Detail: detail,
            Tone: AccountOperationStatusTone.Error,
            MidStatus: midStatus,
            RetryHint: retryHint);
    }

    /// <summary>
    /// The missing-request reason is computed once and fed to both the detail and the mid status,
    /// so the two texts cite the same reason. isRetry is fixed true because this plan describes a
    /// login retry.
    /// </summary>
    public static AccountCenterRetryStatusTextPlan BuildLoginMissingRequest()
    {
        var reason = AccountCenterOperationTextHelper.BuildRetryLoginMissingRequestReason();
        var detail = AccountCenterOperationTextHelper.BuildRetryFailureDetail(
            isRetry: true,
            retryKind: AccountCenterRetryKind.Login,
            detail: reason);
        var midStatus = AccountCenterOperationTextHelper.BuildRetryFailureMidStatus(
            AccountCenterRetryKind.Login,
            reason);
        var retryHint = AccountCenterOperationTextHelper.BuildRetryLoginMissingRequestRetryHint();
        return new AccountCenterRetryStatusTextPlan(
            Detail: detail,
            Tone: AccountOperationStatusTone.Error,
            MidStatus: midStatus,
            RetryHint: retryHint);
    }

    public static string BuildBusyMidStatus()
    {
        return AccountCenterOperationTextHelper.BuildRetryBusyMidStatus();
    }

    /// <summary>
    /// The dispatch message embeds the same trace text that BuildTraceText returns for the kind, so
    /// both report the retry the same way.
    /// </summary>
    public static string BuildDispatchMidStatus(AccountCenterRetryKind retryKind)
    {
        return AccountCenterOperationTextHelper.BuildRetryDispatchMidStatus(BuildTraceText(retryKind));
    }

    public static string BuildButtonText(AccountCenterRetryKind retryKind)
    {
        return AccountCenterOperationTextHelper.ResolveRetryButtonText(retryKind);
    }

    public static string BuildTraceText(AccountCenterRetryKind retryKind)
    {
        return AccountCenterOperationTextHelper.ResolveRetryTraceText(retryKind);
    }
}

public sealed record AccountCenterRetryStatusTextPlan(
    string Detail,
    AccountOperationStatusTone Tone,
    string MidStatus,
    string RetryHint);
