/*
 * Declares syncing the local bin package from a publish root, with optional progress reports, and
 * clearing the local package data.
 */
namespace Mivarel.Application.NavStore;

public interface INavBinPackageSyncService
{
    Task<NavBinSyncResult> SyncFromPublishRootAsync(
        string publishRoot,
        CancellationToken cancellationToken,
        IProgress<NavBinSyncProgressReport>? progress = null);

    /// <summary>清空 StoreRoot 下能识别的 bin 数据与候选文件。</summary>
    int ClearLocalPackage();
}
