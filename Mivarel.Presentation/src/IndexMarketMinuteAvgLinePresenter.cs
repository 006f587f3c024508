/*
 * Checks whether an intraday average-price line fits the price track by comparing their latest
 * values. Helpers give the aligned point count and per-point range checks.
 */
using System;
using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>分时视图：均价线是否与价格轨道匹配（避免 raw 单位错配导致直线错位）。</summary>
public static class IndexMarketMinuteAvgLinePresenter
{
    public const double MaxRelativeDeviation = 0.08;

    public static bool IsUsable(
        IReadOnlyList<double> prices,
        IReadOnlyList<double> avgs,
        double plotMin,
        double plotMax)
    {
        ArgumentNullException.ThrowIfNull(prices);
        ArgumentNullException.ThrowIfNull(avgs);
        if (prices.Count == 0 || avgs.Count == 0)
            return false;

        var lastPrice = prices[^1];
        // The average is read at the shorter of the two lengths, while the price is always the
        // final one.
        var lastAvg = avgs[Math.Min(avgs.Count, prices.Count) - 1];
        if (!(lastPrice > 0) || !(lastAvg > 0))
            return false;
        if (lastAvg < plotMin || lastAvg > plotMax)
            return false;

        // The last average must lie within 8% of the last price: 106 against 100 passes (0.06),
        // and 110 fails (0.10).
        return Math.Abs(lastAvg - lastPrice) / lastPrice <= MaxRelativeDeviation;
    }

    /// <summary>
    /// Max with 0 keeps negative counts from giving a negative length.
    /// </summary>
    public static int ResolveAlignedCount(int pricesCount, int avgsCount) =>
        Math.Max(0, Math.Min(pricesCount, avgsCount));

    public static bool IsAvgInPlotRange(double avg, double plotMin, double plotMax) =>
        double.IsFinite(avg) && avg >= plotMin && avg <= plotMax;
}
