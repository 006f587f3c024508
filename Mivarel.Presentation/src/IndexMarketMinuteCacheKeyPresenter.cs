/*
 * Decides which commodity codes get minute bars cached on disk, the timeframe key they are stored
 * under and how many bars to keep. It defers to IndexMarketCommodityTfPresenter and
 * IndexMarketPeriodCatalog for the code and period rules.
 */
using System;
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>金银油分钟磁盘键与条数上限。</summary>
public static class IndexMarketMinuteCacheKeyPresenter
{
    public static bool ShouldCache(string? code) =>
        IndexMarketCommodityTfPresenter.IsGoldOrOilCode(code);

    public static string ResolveTfKey(IndexMarketPeriodKind kind)
    {
        // H4 is checked first. Otherwise a bucket of 15 gives "M15", and a bucket of zero or below
        // gives "M1".
        if (IndexMarketCommodityTfPresenter.PreferCtradeH4(kind))
            return "H4";
        var bucket = IndexMarketPeriodCatalog.GetMinuteBucket(kind);
        return bucket <= 0 ? "M1" : "M" + bucket.ToString(CultureInfo.InvariantCulture);
    }

    public static int ResolveMaxBarsToPersist(IndexMarketPeriodKind kind)
    {
        // H4 and one-minute or bucketless periods keep 360 bars. Other periods keep first-paint
        // days times 1440, with a floor of 360 and a cap of 5000: 3 days gives 4320, and 5 days
        // gives 7200, capped to 5000.
        if (IndexMarketCommodityTfPresenter.PreferCtradeH4(kind) ||
            IndexMarketPeriodCatalog.GetMinuteBucket(kind) <= 1)
            return 360;
        var firstPaintDays = IndexMarketCommodityTfPresenter.ResolveMinuteFirstPaintDays(kind);
        var needByDays = Math.Max(360, firstPaintDays * 24 * 60);
        return Math.Min(5000, needByDays);
    }
}
