namespace Mivarel.Application.Funds;

/// <summary>
/// 进程内仅缓存：goPage 时拉取最新并发布，进入页若 <see cref="IsReady"/> 即复用并可 <see cref="IsStale"/> 时后台刷。
/// </summary>
public interface IFundRatingListStore
{
    /// <summary>
    /// Cached per universe, in memory only.
    /// </summary>
    FundRatingListSnapshot GetSnapshot(string universe);
    void Publish(FundRatingListSnapshot snapshot);
    bool IsReady(string universe);
    /// <summary>
    /// Stale entries are still served and refreshed in the background.
    /// </summary>
    bool IsStale(string universe, DateTimeOffset? now = null, TimeSpan? ttl = null);
}
