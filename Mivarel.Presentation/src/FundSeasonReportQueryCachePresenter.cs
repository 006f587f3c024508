/*
 * Turns an optional cached entry into a hit state and derives the reentry display decisions from
 * it. No entry is Miss, an entry younger than the ttl (or
 * SeasonReportFreshnessPresenter.ReloadAfter when none is given) is Fresh, and an older one is
 * Stale. Only Miss shows loading, Fresh and Stale both restore the cached page, and only Stale
 * also refreshes silently.
 */
using System;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>重进策略：先画后验，命中体现为骨架画像而非 ProgressRing 重放。</summary>
public static class FundSeasonReportQueryCachePresenter
{
    public static FundSeasonReportQueryCacheHit Classify(
        FundSeasonReportQueryCacheEntry? entry,
        DateTime utcNow,
        TimeSpan? ttl = null)
    {
        if (entry == null) return FundSeasonReportQueryCacheHit.Miss;

        // The comparison is strict, so an age equal to the limit is Stale. With a 10-minute limit,
        // an entry loaded exactly 10 minutes ago is Stale.
        var maxAge = ttl ?? SeasonReportFreshnessPresenter.ReloadAfter;
        return utcNow - entry.LoadedAtUtc < maxAge
            ? FundSeasonReportQueryCacheHit.Fresh
            : FundSeasonReportQueryCacheHit.Stale;
    }

    public static bool ShouldShowLoading(FundSeasonReportQueryCacheHit hit)
        => hit == FundSeasonReportQueryCacheHit.Miss;

    public static bool ShouldRestore(FundSeasonReportQueryCacheHit hit)
        => hit is FundSeasonReportQueryCacheHit.Fresh or FundSeasonReportQueryCacheHit.Stale;

    public static bool ShouldSilentRefresh(FundSeasonReportQueryCacheHit hit)
        => hit == FundSeasonReportQueryCacheHit.Stale;

    /// <summary>重进首帧是否由缓存负责 - 决定骨架显隐与空态抑制（SidePanel 壳年龄刷新前也同样生效）。</summary>
    public static bool HasPaintedContent(
        FundSeasonReportQueryCacheEntry? entry,
        FundSeasonReportKind kind,
        DateTime utcNow,
        TimeSpan? ttl = null)
        => ShouldRestore(Classify(entry, utcNow, ttl))
           && entry != null
           && CountRowsForKind(entry.Page, kind) > 0;

    /// <summary>
    /// Any kind other than industry distribution or cross holding counts asset rows.
    /// </summary>
    public static int CountRowsForKind(FundSeasonReportPage page, FundSeasonReportKind kind) => kind switch
    {
        FundSeasonReportKind.IndustryDistribution => page.IndustryRows.Count,
        FundSeasonReportKind.CrossHolding => page.CrossHoldingRows.Count,
        _ => page.AssetRows.Count,
    };
}
