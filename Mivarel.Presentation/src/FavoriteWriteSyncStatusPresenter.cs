/*
 * Forwards the three favorite write outcomes, anonymous local-only update, remote success and
 * remote failure, unchanged to FavoriteSyncStatusTextHelper, so this text is exactly what the
 * helper builds, including its null check on feedback and its trimming of the success trace
 * suffix.
 */
namespace Mivarel.Presentation;

public static class FavoriteWriteSyncStatusPresenter
{
    public static string BuildAnonymousLocalUpdatedMidStatus(bool isAdd, string fundCode, string fundName)
        => FavoriteSyncStatusTextHelper.BuildAnonymousLocalUpdatedMidStatus(isAdd, fundCode, fundName);

    public static string BuildRemoteSuccessMidStatus(
        bool isAdd,
        string fundCode,
        string fundName,
        string traceSuffix,
        bool snapshotReloadFallback)
        => FavoriteSyncStatusTextHelper.BuildSuccessMidStatus(isAdd, fundCode, fundName, traceSuffix, snapshotReloadFallback);

    public static string BuildRemoteFailureMidStatus(
        bool isAdd,
        string fundCode,
        string fundName,
        AccountFailureFeedback feedback)
        => FavoriteSyncStatusTextHelper.BuildFailureMidStatus(isAdd, fundCode, fundName, feedback);
}
