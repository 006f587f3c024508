/*
 * Bundles every text a page needs for one refresh outcome into a single plan record, covering the
 * anonymous, success and failure outcomes of both pages. Each plan ends with a refresh-status line
 * from AccountRefreshStatusPresenter stamped with the caller's now. The texts themselves come from
 * AccountPageRefreshTextHelper and AccountPageFailureTextHelper. This class only chooses which
 * ones to use and their positional order in each record.
 */
namespace Mivarel.Presentation;

public static class AccountPageRefreshStatePresenter
{
    public static AccountPageRefreshAnonymousStatePlan BuildAssetsAnonymous(DateTime now)
        => new(
            AccountPageRefreshTextHelper.BuildAssetsAnonymousHintText(),
            AccountPageRefreshTextHelper.BuildAssetsAnonymousMidStatus(),
            AccountRefreshStatusPresenter.BuildSkippedAnonymous(now));

    public static AccountPageRefreshAnonymousStatePlan BuildReportAnonymous(DateTime now)
        => new(
            AccountPageRefreshTextHelper.BuildReportAnonymousHintText(),
            AccountPageRefreshTextHelper.BuildReportAnonymousMidStatus(),
            AccountRefreshStatusPresenter.BuildSkippedAnonymous(now));

    /// <summary>
    /// traceSuffix is trimmed where it goes into the page texts. It also goes untrimmed into the
    /// status line through BuildSuccess.
    /// </summary>
    public static AccountPageRefreshSuccessStatePlan BuildAssetsSuccess(
        string snapshotVersion,
        string traceSuffix,
        DateTime now)
        => new(
            AccountPageRefreshTextHelper.BuildAssetsSuccessHintText(snapshotVersion, traceSuffix),
            AccountPageRefreshTextHelper.BuildAssetsSuccessMidStatus(snapshotVersion, traceSuffix),
            AccountPageRefreshTextHelper.BuildAssetsLoadedHintText(),
            AccountRefreshStatusPresenter.BuildSuccess(now, traceSuffix));

    public static AccountPageRefreshSuccessStatePlan BuildReportSuccess(
        string startDate,
        string endDate,
        int tradeCount,
        string traceSuffix,
        DateTime now)
        => new(
            AccountPageRefreshTextHelper.BuildReportSuccessHintText(startDate, endDate, tradeCount, traceSuffix),
            AccountPageRefreshTextHelper.BuildReportSuccessMidStatus(startDate, endDate, tradeCount, traceSuffix),
            AccountPageRefreshTextHelper.BuildReportLoadedHintText(),
            AccountRefreshStatusPresenter.BuildSuccess(now, traceSuffix));

    /// <summary>
    /// The relogin hint is built for every failure, whatever its Kind, and the status line gets the
    /// raw Reason. The null check runs first, so feedback.Reason is never read from a null
    /// reference.
    /// </summary>
    public static AccountPageRefreshFailureStatePlan BuildAssetsFailure(
        AccountFailureFeedback feedback,
        DateTime now)
    {
        ArgumentNullException.ThrowIfNull(feedback);

        return new AccountPageRefreshFailureStatePlan(
            AccountPageFailureTextHelper.BuildAssetsReloginHintText(),
            AccountPageFailureTextHelper.BuildAssetsFailureHintText(feedback),
            AccountPageFailureTextHelper.BuildAssetsFailureMidStatus(feedback),
            AccountRefreshStatusPresenter.BuildFailure(now, feedback.Reason));
    }

    public static AccountPageRefreshFailureStatePlan BuildReportFailure(
        AccountFailureFeedback feedback,
        DateTime now)
    {
        ArgumentNullException.ThrowIfNull(feedback);

        return new AccountPageRefreshFailureStatePlan(
            AccountPageFailureTextHelper.BuildReportReloginHintText(),
            AccountPageFailureTextHelper.BuildReportFailureHintText(feedback),
            AccountPageFailureTextHelper.BuildReportFailureMidStatus(feedback),
            AccountRefreshStatusPresenter.BuildFailure(now, feedback.Reason));
    }
}

/// <summary>
/// This is a positional record, so the order hint, mid status, refresh status must match the
/// argument order in BuildAssetsAnonymous and BuildReportAnonymous.
/// </summary>
public sealed record AccountPageRefreshAnonymousStatePlan(
    string AnonymousHintText,
    string AnonymousMidStatusText,
    string RefreshStatusText);
