/*
 * Fetches the home snapshot from the server with an access token, upserts it into the local cache,
 * and reports the snapshot's version and section count. SyncAsync checks the token before any
 * network call. The cache is written only after the fetch returns, so a failed or cancelled
 * request leaves it untouched.
 */
using Mivarel.Application.AppNode;

namespace Mivarel.Application.Home;

/// <summary>
/// 首页快照同步结果。
/// </summary>
public sealed record HomeSnapshotSyncResult(string SnapshotVersion, int SectionCount);

/// <summary>
/// 首页快照同步服务，负责请求服务端并写入本地缓存。
/// </summary>
public sealed class HomeSnapshotSyncService
{
    private readonly IAppNodeApiClient _apiClient;
    private readonly IHomeSnapshotCacheRepository _cacheRepository;

    /// <summary>
    /// 初始化首页快照同步服务实例。
    /// </summary>
    public HomeSnapshotSyncService(IAppNodeApiClient apiClient, IHomeSnapshotCacheRepository cacheRepository)
    {
        _apiClient = apiClient ?? throw new ArgumentNullException(nameof(apiClient));
        _cacheRepository = cacheRepository ?? throw new ArgumentNullException(nameof(cacheRepository));
    }

    /// <summary>
    /// 同步并缓存首页快照。
    /// </summary>
    public async Task<HomeSnapshotSyncResult> SyncAsync(string accessToken, CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(accessToken))
        {
            throw new ArgumentException("Access token is required.", nameof(accessToken));
        }

        var snapshot = await _apiClient.GetHomeSnapshotAsync(accessToken, cancellationToken);
        await _cacheRepository.UpsertAsync(snapshot, cancellationToken);
        // The section count comes from the fetched snapshot, not from anything read back from the
        // cache.
        return new HomeSnapshotSyncResult(snapshot.SnapshotVersion, snapshot.Sections.Count);
    }
}
