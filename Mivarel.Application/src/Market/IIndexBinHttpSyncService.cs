namespace Mivarel.Application.Market;

/// <summary>
/// 从公开 HTTP 清单同步指数本地数据包（<c>out/bin/latest.json</c>）。
/// 与 UDP 清单模式对应，供客户端绕过 .NET HttpClient/gzip 限制做自包含拉包更新。
/// </summary>
public interface IIndexBinHttpSyncService
{
    /// <summary>
    /// Downloads every family listed in the manifest at the URL.
    /// </summary>
    Task<IndexBinSyncResult> SyncFromLatestUrlAsync(string latestJsonUrl, CancellationToken cancellationToken);

    /// <summary>
    /// 删除本地数据包全部家族文件与清单快照，供详情页「重试数据」在修复仍失败时用作硬重置。
    /// 不碰同目录下的 FY50 guzhi 私有 .bin。
    /// </summary>
    int ClearLocalPackage();
}
