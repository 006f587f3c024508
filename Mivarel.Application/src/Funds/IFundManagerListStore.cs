/*
 * Index snapshots are kept per universe string, while the change list has a single snapshot. The
 * ready and stale checks follow that same split.
 */
namespace Mivarel.Application.Funds;

/// <summary>
/// 基金经理榜单进程内存仓储。两个榜单（在管经理 / 经理变更）按 universe（公募 / 私募）分别缓存；
/// 仅打开页面直拉，不持久化、不定时刷新。
/// </summary>
public interface IFundManagerListStore
{
    FundManagerIndexSnapshot GetIndexSnapshot(string universe);
    FundManagerChangeSnapshot GetChangeSnapshot();
    /// <summary>
    /// replaceAll defaults to false; PublishChange takes no such flag.
    /// </summary>
    void PublishIndex(FundManagerIndexSnapshot snapshot, bool replaceAll = false);
    void PublishChange(FundManagerChangeSnapshot snapshot);
    bool IsIndexReady(string universe);
    bool IsChangeReady { get; }
    /// <summary>
    /// now and ttl default to null, as in IsChangeStale.
    /// </summary>
    bool IsIndexStale(string universe, DateTimeOffset? now = null, TimeSpan? ttl = null);
    bool IsChangeStale(DateTimeOffset? now = null, TimeSpan? ttl = null);
}
