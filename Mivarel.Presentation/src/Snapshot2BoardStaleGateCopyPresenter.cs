/*
 * Builds the board-lag warning, inserting both date strings unchanged into fixed Chinese text.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 看板数据落后于快照锚点日时的提示文案（比较列暂时关闭）。
/// </summary>
public static class Snapshot2BoardStaleGateCopyPresenter
{
    public static string FormatBoardLagWarning(string boardMaxYmd, string snapshotAsOfYmd)
        => "本地看板最新日 " + boardMaxYmd + "，快照锚点日 " + snapshotAsOfYmd + "；看板落后，已暂时关闭比较列以免假对齐。";
}
