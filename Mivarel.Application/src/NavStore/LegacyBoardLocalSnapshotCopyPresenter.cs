/*
 * Supplies localized labels for local board snapshots, each read by its key with a built-in
 * Chinese default.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Application.NavStore;

public static class LegacyBoardLocalSnapshotCopyPresenter
{
    public static string LocalSnapshotSuffix => UiMessages.Get("LegacyBoardLocalSnapshotLocalSnapshotSuffix", "  本地快照");

    public static string FundNameFallbackPrefix => UiMessages.Get("LegacyBoardLocalSnapshotFundNameFallbackPrefix", "基金");
}
