/*
 * Picks, by switching on an AccountFailureFeedback's Kind, which AccountPageCopyPresenter
 * formatter writes the failure text for the assets or report page. Timeout, Network and
 * TooManyRequests get fixed texts. ServerError gets the feedback's Reason in the hint and a trace
 * suffix derived from Reason in the mid status. Any other kind falls through to the unknown
 * formatter with Reason and RecoveryHint. Every builder that takes feedback throws
 * ArgumentNullException on null before reading it.
 */
namespace Mivarel.Presentation;

public static class AccountPageFailureTextHelper
{
    /// <summary>
    /// The discard arm catches every Kind value not named here, including any new enum member. Such
    /// a kind shows the generic reason and recovery text until it gets its own arm.
    /// </summary>
    public static string BuildAssetsFailureHintText(AccountFailureFeedback feedback)
    {
        ArgumentNullException.ThrowIfNull(feedback);

        return feedback.Kind switch
        {
            AccountFailureKind.Timeout => AccountPageCopyPresenter.FormatAssetsSnapshotRefreshTimeout(),
            AccountFailureKind.Network => AccountPageCopyPresenter.FormatAssetsSnapshotRefreshNetwork(),
            AccountFailureKind.TooManyRequests => AccountPageCopyPresenter.FormatAssetsSnapshotTooMany(),
            AccountFailureKind.ServerError => AccountPageCopyPresenter.FormatAssetsSnapshotServer(feedback.Reason),
            _ => AccountPageCopyPresenter.FormatAssetsSnapshotUnknown(feedback.Reason, feedback.RecoveryHint)
        };
    }

    /// <summary>
    /// Unlike the hint builder, the ServerError arm passes a suffix built from Reason rather than
    /// Reason itself. The mid text appends that suffix straight after the server recovery wording.
    /// </summary>
    public static string BuildAssetsFailureMidStatus(AccountFailureFeedback feedback)
    {
        ArgumentNullException.ThrowIfNull(feedback);

        return feedback.Kind switch
        {
            AccountFailureKind.Timeout => AccountPageCopyPresenter.FormatAssetsMidTimeout(),
            AccountFailureKind.Network => AccountPageCopyPresenter.FormatAssetsMidNetwork(),
            AccountFailureKind.TooManyRequests => AccountPageCopyPresenter.FormatAssetsMidTooMany(),
            AccountFailureKind.ServerError => AccountPageCopyPresenter.FormatAssetsMidServer(
                BuildFailureTraceSuffix(feedback)),
            _ => AccountPageCopyPresenter.FormatAssetsMidUnknown(feedback.Reason, feedback.RecoveryHint)
        };
    }

    public static string BuildReportFailureHintText(AccountFailureFeedback feedback)
    {
        ArgumentNullException.ThrowIfNull(feedback);

        return feedback.Kind switch
        {
            AccountFailureKind.Timeout => AccountPageCopyPresenter.FormatReportRefreshTimeout(),
            AccountFailureKind.Network => AccountPageCopyPresenter.FormatReportRefreshNetwork(),
            AccountFailureKind.TooManyRequests => AccountPageCopyPresenter.FormatReportRefreshTooMany(),
            AccountFailureKind.ServerError => AccountPageCopyPresenter.FormatReportRefreshServer(feedback.Reason),
            _ => AccountPageCopyPresenter.FormatReportRefreshUnknown(feedback.Reason, feedback.RecoveryHint)
        };
    }

    public static string BuildReportFailureMidStatus(AccountFailureFeedback feedback)
    {
        ArgumentNullException.ThrowIfNull(feedback);

        return feedback.Kind switch
        {
            AccountFailureKind.Timeout => AccountPageCopyPresenter.FormatReportMidTimeout(),
            AccountFailureKind.Network => AccountPageCopyPresenter.FormatReportMidNetwork(),
            AccountFailureKind.TooManyRequests => AccountPageCopyPresenter.FormatReportMidTooMany(),
            AccountFailureKind.ServerError => AccountPageCopyPresenter.FormatReportMidServer(
                BuildFailureTraceSuffix(feedback)),
            _ => AccountPageCopyPresenter.FormatReportMidUnknown(feedback.Reason, feedback.RecoveryHint)
        };
    }

    /// <summary>
    /// The relogin hints take no feedback and are identical for every failure kind.
    /// </summary>
    public static string BuildAssetsReloginHintText()
        => AccountPageCopyPresenter.AssetsReloginHint;

    public static string BuildReportReloginHintText()
        => AccountPageCopyPresenter.ReportReloginHint;

    /// <summary>
    /// The suffix is derived from Reason alone, and AccountRemoteFeedbackPresenter decides what it
    /// contains.
    /// </summary>
    private static string BuildFailureTraceSuffix(AccountFailureFeedback feedback)
        => AccountRemoteFeedbackPresenter.BuildInlineTraceSuffixFromReason(feedback.Reason);
}
