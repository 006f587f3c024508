/*
 * Builds favorite-fund status-bar text from interpolated literals, with the same wording as the
 * inline templates in FavoriteSyncStatusCopyPresenter but no UiMessages lookup. Methods taking
 * isAdd pick 加入 or 移除 through ResolveActionText, failure text is chosen by feedback kind, and the
 * isMoneyFavoriteList selectors route to the general or money-fund wording. Only methods taking
 * just a fund code trim it; those that also take a name insert both as given.
 */
namespace Mivarel.Presentation;

public static class FavoriteSyncStatusTextHelper
{
    private static string ResolveActionText(bool isAdd)
        => isAdd
            ? "加入"
            : "移除";

    /// <summary>
    /// Trims outer whitespace, so a code of 000001 padded with spaces becomes 000001; a null code
    /// throws NullReferenceException here rather than an argument exception.
    /// </summary>
    private static string NormalizeFundCode(string fundCode)
        => fundCode.Trim();

    public static string BuildAnonymousLocalUpdatedMidStatus(bool isAdd, string fundCode, string fundName)
        => $"自选基金：已{ResolveActionText(isAdd)} {fundCode} {fundName}（本地已更新，当前匿名访问）";

    public static string BuildFailureMidStatus(
        bool isAdd,
        string fundCode,
        string fundName,
        AccountFailureFeedback feedback)
    {
        // Checked before the switch because every arm reads feedback.Kind and two arms also read
        // feedback.Reason.
        ArgumentNullException.ThrowIfNull(feedback);

        var action = ResolveActionText(isAdd);
        // Timeout, Network, TooManyRequests and ServerError use fixed wording from
        // AccountRemoteFailureCopyPresenter and ignore feedback.RecoveryHint; any other kind falls
        // to the last arm, which shows feedback.Reason and feedback.RecoveryHint as given.
        return feedback.Kind switch
        {
            AccountFailureKind.Timeout =>
                $"自选基金：已{action} {fundCode} {fundName}（本地已更新，远端同步超时，{AccountRemoteFailureCopyPresenter.TailCheckNetwork}）",

            AccountFailureKind.Network =>
                $"自选基金：已{action} {fundCode} {fundName}（本地已更新，远端同步{AccountRemoteFailureCopyPresenter.ReasonNetwork}，{AccountRemoteFailureCopyPresenter.RecoveryNetwork}）",

            AccountFailureKind.TooManyRequests =>
                $"自选基金：已{action} {fundCode} {fundName}（本地已更新，远端同步{AccountRemoteFailureCopyPresenter.ReasonTooMany}，{AccountRemoteFailureCopyPresenter.RecoveryTooMany}）",

            AccountFailureKind.ServerError =>
                $"自选基金：已{action} {fundCode} {fundName}（本地已更新，远端{AccountRemoteFailureCopyPresenter.TailServerUnavailable}，{AccountRemoteFailureCopyPresenter.RecoveryUnknown}{BuildFailureTraceSuffix(feedback)}）",

            _ =>
                $"自选基金：已{action} {fundCode} {fundName}（本地已更新，{feedback.Reason}，{feedback.RecoveryHint}）"
        };
    }

    /// <summary>
    /// Only the ServerError arm calls this, turning feedback.Reason into a suffix placed straight
    /// after the recovery text.
    /// </summary>
    private static string BuildFailureTraceSuffix(AccountFailureFeedback feedback)
        => AccountRemoteFeedbackPresenter.BuildInlineTraceSuffixFromReason(feedback.Reason);

    public static string BuildSuccessMidStatus(
        bool isAdd,
        string fundCode,
        string fundName,
        string traceSuffix,
        bool snapshotReloadFallback)
    {
        var actionText = ResolveActionText(isAdd);
        // A null suffix becomes empty and outer whitespace is trimmed, so a suffix of x padded
        // with spaces gives 远端已同步x.
        var trace = (traceSuffix ?? string.Empty).Trim();
        return snapshotReloadFallback
            ? $"自选基金：已{actionText} {fundCode} {fundName}（远端已同步{trace}，快照回拉延后）"
            : $"自选基金：已{actionText} {fundCode} {fundName}（远端已同步{trace}）";
    }

    public static string BuildFavoriteListNoSelectionMidStatus()
        => "自选基金：请先选中一条记录后再移除";

    public static string BuildListNoSelectionMidStatus(bool isMoneyFavoriteList)
        => isMoneyFavoriteList
            ? BuildMoneyFavoriteListNoSelectionMidStatus()
            : BuildFavoriteListNoSelectionMidStatus();

    public static string BuildCurrentFundMissingAddMidStatus()
        => "自选基金：请先打开一个基金详情后再加入默认自选";

    public static string BuildCurrentFundMissingRemoveMidStatus()
        => "自选基金：请先打开一个基金详情后再移除默认自选";

    public static string BuildFavoriteListRemovedMidStatus(string fundCode)
        => "自选基金：已移除 " + NormalizeFundCode(fundCode);

    /// <summary>
    /// true routes to the 自选货币基金 wording; either route trims the code through NormalizeFundCode.
    /// </summary>
    public static string BuildListRemovedMidStatus(bool isMoneyFavoriteList, string fundCode)
        => isMoneyFavoriteList
            ? BuildMoneyFavoriteListRemovedMidStatus(fundCode)
            : BuildFavoriteListRemovedMidStatus(fundCode);

    public static string BuildFavoriteListAddedMidStatus(string fundCode)
        => "自选基金：已加入 " + NormalizeFundCode(fundCode);

    public static string BuildFavoriteListClearedMidStatus()
        => "自选基金：已清空全部默认自选";

    public static string BuildListClearedMidStatus(bool isMoneyFavoriteList)
        => isMoneyFavoriteList
            ? BuildMoneyFavoriteListClearedMidStatus()
            : BuildFavoriteListClearedMidStatus();

    public static string BuildMoneyFavoriteListNoSelectionMidStatus()
        => "自选货币基金：请先选中一条记录后再移除";

    public static string BuildMoneyFavoriteListRemovedMidStatus(string fundCode)
        => "自选货币基金：已移除 " + NormalizeFundCode(fundCode);

    public static string BuildMoneyFavoriteListClearedMidStatus()
        => "自选货币基金：已清空当前货币自选";
}
