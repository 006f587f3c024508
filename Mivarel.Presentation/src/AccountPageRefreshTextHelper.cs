/*
 * Maps each assets and report refresh state to its page-facing text, mostly by returning a fixed
 * string from AccountPageCopyPresenter or AccountStatusCopyPresenter. The success and
 * missing-transaction texts first normalize their inputs. Blank snapshot versions and transaction
 * ids become '-', and trace suffixes are trimmed, with null treated as empty. Report dates and
 * trade counts pass through untouched.
 */
namespace Mivarel.Presentation;

public static class AccountPageRefreshTextHelper
{
    public static string BuildAssetsInitialHintText()
        => AccountStatusCopyPresenter.SnapshotMissing;

    public static string BuildAssetsBusyMidStatus()
        => AccountPageCopyPresenter.AssetsBusyMid;

    public static string BuildAssetsAnonymousHintText()
        => AccountPageCopyPresenter.AssetsAnonymousHint;

    public static string BuildAssetsAnonymousMidStatus()
        => AccountPageCopyPresenter.AssetsAnonymousMid;

    /// <summary>
    /// The hint and the mid status normalize the same way, so both show the same version and suffix
    /// for one refresh.
    /// </summary>
    public static string BuildAssetsSuccessHintText(string snapshotVersion, string traceSuffix)
         => AccountPageCopyPresenter.FormatAssetsSuccessHint(
            NormalizeSnapshotVersion(snapshotVersion),
            NormalizeTraceSuffix(traceSuffix));

    public static string BuildAssetsSuccessMidStatus(string snapshotVersion, string traceSuffix)
        => AccountPageCopyPresenter.FormatAssetsSuccessMid(
            NormalizeSnapshotVersion(snapshotVersion),
            NormalizeTraceSuffix(traceSuffix));

    public static string BuildAssetsLoadedHintText()
        => AccountStatusCopyPresenter.SnapshotLoaded;

    public static string BuildAssetsMissingPositionFundCodeMidStatus()
        => AccountPageCopyPresenter.AssetsMissingPositionFundCode;

    public static string BuildAssetsMissingTransactionFundCodeMidStatus(string transactionId)
        => AccountPageCopyPresenter.FormatAssetsMissingTransactionFundCode(
            NormalizeDisplayText(transactionId));

    public static string BuildReportAnonymousHintText()
        => AccountPageCopyPresenter.ReportAnonymousHint;

    public static string BuildReportInitialHintText()
        => AccountStatusCopyPresenter.NoLocalActivity;

    public static string BuildReportAnonymousMidStatus()
        => AccountPageCopyPresenter.ReportAnonymousMid;

    public static string BuildReportBusyMidStatus()
        => AccountPageCopyPresenter.ReportBusyMid;

    public static string BuildReportSuccessHintText(
        string startDate,
        string endDate,
        int tradeCount,
        string traceSuffix)
         => AccountPageCopyPresenter.FormatReportSuccessHint(
            startDate,
            endDate,
            tradeCount,
            NormalizeTraceSuffix(traceSuffix));

    public static string BuildReportSuccessMidStatus(
        string startDate,
        string endDate,
        int tradeCount,
        string traceSuffix)
         => AccountPageCopyPresenter.FormatReportSuccessMid(
            startDate,
            endDate,
            tradeCount,
            NormalizeTraceSuffix(traceSuffix));

    public static string BuildReportLoadedHintText()
        => AccountStatusCopyPresenter.ReportFromServer;

    public static string BuildReportMissingTimelineFundCodeMidStatus()
        => AccountPageCopyPresenter.ReportMissingTimelineFundCode;

    /// <summary>
    /// Null, empty or whitespace-only versions become '-', and others are trimmed. For example, '
    /// v12 ' gives 'v12' and '  ' gives '-'.
    /// </summary>
    private static string NormalizeSnapshotVersion(string? snapshotVersion)
        => string.IsNullOrWhiteSpace(snapshotVersion) ? "-" : snapshotVersion.Trim();

    /// <summary>
    /// Unlike the version, a blank suffix becomes empty rather than '-'. Trimming also drops any
    /// leading space, so ' (x)' lands as '(x)' directly after the version or trade count.
    /// </summary>
    private static string NormalizeTraceSuffix(string? traceSuffix)
        => traceSuffix?.Trim() ?? string.Empty;

    /// <summary>
    /// Applies the same rule as NormalizeSnapshotVersion, here to transaction ids.
    /// </summary>
    private static string NormalizeDisplayText(string? value)
        => string.IsNullOrWhiteSpace(value) ? "-" : value.Trim();
}
