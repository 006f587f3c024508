/*
 * Pairs a non-null report page with the UTC time it was loaded, which the cache presenter uses to
 * judge freshness.
 */
using System;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>缓存的查询结果页及其加载时刻（UTC）。</summary>
public sealed class FundSeasonReportQueryCacheEntry
{
    public FundSeasonReportQueryCacheEntry(FundSeasonReportPage page, DateTime loadedAtUtc)
    {
        Page = page ?? throw new ArgumentNullException(nameof(page));
        LoadedAtUtc = loadedAtUtc;
    }

    public FundSeasonReportPage Page { get; }

    public DateTime LoadedAtUtc { get; }
}
