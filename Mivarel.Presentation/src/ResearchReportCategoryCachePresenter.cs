/*
 * Maps a cache entry to Miss, Fresh or Stale, and turns that result into loading decisions: show a
 * spinner, restore rows, refresh silently, or skip the network.
 */
namespace Mivarel.Presentation;

/// <summary>类目缓存命中时的加载策略（TTL 默认 10 分钟）。</summary>
public static class ResearchReportCategoryCachePresenter
{
    public static readonly TimeSpan DefaultTtl = TimeSpan.FromMinutes(10);

    public static ResearchReportCategoryCacheHit Classify(
        ResearchReportCategoryCacheEntry? entry,
        DateTime utcNow,
        TimeSpan? ttl = null)
    {
        // An entry with no rows is a miss, even if it is recent.
        if (entry is null || entry.Rows.Count == 0)
            return ResearchReportCategoryCacheHit.Miss;
        var limit = ttl ?? DefaultTtl;
        var age = utcNow - entry.LoadedAtUtc;
        // Age equal to the TTL counts as stale. With the default 10 minutes, an entry 9 minutes
        // old is Fresh and one 10 minutes old is Stale. A LoadedAtUtc later than now gives a
        // negative age, which counts as Fresh.
        return age < limit ? ResearchReportCategoryCacheHit.Fresh : ResearchReportCategoryCacheHit.Stale;
    }

    public static bool ShouldShowLoading(ResearchReportCategoryCacheHit hit)
        => hit == ResearchReportCategoryCacheHit.Miss;

    public static bool ShouldRestore(ResearchReportCategoryCacheHit hit)
        => hit is ResearchReportCategoryCacheHit.Fresh or ResearchReportCategoryCacheHit.Stale;

    /// <summary>
    /// A stale hit is both restored and refreshed in the background; a fresh hit is restored and
    /// makes no request.
    /// </summary>
    public static bool ShouldSilentRefresh(ResearchReportCategoryCacheHit hit)
        => hit == ResearchReportCategoryCacheHit.Stale;

    public static bool ShouldSkipNetwork(ResearchReportCategoryCacheHit hit)
        => hit == ResearchReportCategoryCacheHit.Fresh;
}
