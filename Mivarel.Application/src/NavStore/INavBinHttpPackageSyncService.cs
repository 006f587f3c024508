namespace Mivarel.Application.NavStore;

/// <summary>从 latest.json 直连 HTTP 同步 bin 包；不走 registry canary，不按 customer_id slice。</summary>
public interface INavBinHttpPackageSyncService
{
    /// <summary>
    /// Each call downloads again from the URL it is given, and progress is optional.
    /// </summary>
    Task<NavBinSyncResult> SyncFromLatestUrlAsync(
        string latestJsonUrl,
        CancellationToken cancellationToken,
        IProgress<NavBinSyncProgressReport>? progress = null);

    /// <summary>
    /// 取消任何「server 已宣布 v1 但本地未安装」的跳过逻辑，强制安装 v1（适用于登录态切换后旧空包导致内容仍停留在第一屏的兜底）。
    /// </summary>
    Task<NavBinSyncResult> ForceReinstallFromLatestUrlAsync(
        string latestJsonUrl,
        CancellationToken cancellationToken,
        IProgress<NavBinSyncProgressReport>? progress = null);

    /// <summary>清空本地 bin 包与其 SQLite 索引镜像；用于本机残留的 v1+ 索引行与磁盘不一致时兜底。</summary>
    int ClearLocalPackage();
}
