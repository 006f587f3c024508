/*
 * Builds immutable session snapshots of chart series and estimates how much memory each one takes.
 * CaptureSeries sends every optional list through Capture, so null or empty inputs become empty
 * arrays and null strings become empty strings, and later code can read Length without null
 * checks. EstimateBytes adds fixed per-element costs over the captured arrays and the indicators.
 * The session store uses this figure against its byte budget and calls EstimateBytes itself when a
 * session arrives without a positive estimate.
 */
using System;
using System.Collections.Immutable;
using System.Collections.Generic;
using System.Linq;

namespace Mivarel.Application.Market
{
    /// <summary>单个指标的只读快照。</summary>
    public sealed record IndexMarketChartIndicatorSnapshot(
        string Kind,
        ImmutableArray<double> Parameters,
        bool Visible,
        int ColorIndex,
        double LineWidth);

    /// <summary>一次加载（或增量合并）可种缓存的完整序列切片。</summary>
    public sealed record IndexMarketChartSession(
        IndexMarketChartSessionKey Key,
        int SchemaVersion,
        IndexMarketChartSeriesSnapshot Series,
        ImmutableArray<IndexMarketChartIndicatorSnapshot> Indicators,
        int ViewStart,
        int ViewCount,
        long RequestGeneration,
        long ViewRevision,
        long WriteSequence,
        long EstimatedBytes);

    /// <summary>序列数据捕获与字节预算估算（纯逻辑，可单测）。</summary>
    public static class IndexMarketChartSessionCapture
    {
        /// <summary>
        /// The session store rejects any session whose SchemaVersion differs from this value, both
        /// when writing and when reading.
        /// </summary>
        public const int SchemaVersion = 1;

        public static ImmutableArray<T> Capture<T>(IReadOnlyList<T>? source)
        {
            // Null and zero-length sources both become ImmutableArray<T>.Empty rather than a
            // default array, so Length is safe to read; non-empty sources are copied into a new
            // immutable array.
            if (source == null || source.Count == 0)
            {
                return ImmutableArray<T>.Empty;
            }
            return ImmutableArray.ToImmutableArray(source);
        }

        public static IndexMarketChartSeriesSnapshot CaptureSeries(
            string fingerprint,
            string tradeDay,
            IReadOnlyList<IndexMarketChartOhlcBarDto>? dailyBars,
            IReadOnlyList<double>? prices,
            IReadOnlyList<double>? avgPrices,
            IReadOnlyList<int>? minuteKeys,
            IReadOnlyList<double>? volumes,
            IReadOnlyList<double>? amounts,
            IReadOnlyList<string>? tradeDates,
            IReadOnlyList<double>? opens,
            IReadOnlyList<double>? highs,
            IReadOnlyList<double>? lows,
            double? prevClose,
            bool serverNativeTf)
        {
            // Null fingerprint and tradeDay become empty strings; prevClose and serverNativeTf
            // pass through unchanged.
            return new IndexMarketChartSeriesSnapshot(
                fingerprint ?? string.Empty,
                tradeDay ?? string.Empty,
                Capture(dailyBars),
                Capture(prices),
                Capture(avgPrices),
                Capture(minuteKeys),
                Capture(volumes),
                Capture(amounts),
                Capture(tradeDates),
                Capture(opens),
                Capture(highs),
                Capture(lows),
                prevClose,
                serverNativeTf);
        }

        public static long EstimateBytes(
            IndexMarketChartSeriesSnapshot series,
            ImmutableArray<IndexMarketChartIndicatorSnapshot> indicators)
        {
            // A fixed base of 256 means even an empty series has a cost.
            long bytes = 256L;
            // Per-element weights are 64 per daily bar and per indicator, 16 per trade date, 8 per
            // double and 4 per minute key; for example, 240 prices, 240 minute keys and 240
            // volumes with no indicators give 256 + 1920 + 960 + 1920 = 5056.
            bytes += series.DailyBars.Length * 64L;
            bytes += series.Prices.Length * 8L;
            bytes += series.AvgPrices.Length * 8L;
            bytes += series.MinuteKeys.Length * 4L;
            bytes += series.Volumes.Length * 8L;
            bytes += series.Amounts.Length * 8L;
            bytes += series.TradeDates.Length * 16L;
            bytes += series.Opens.Length * 8L;
            bytes += series.Highs.Length * 8L;
            bytes += series.Lows.Length * 8L;
            bytes += indicators.Length * 64L;
            foreach (var ind in indicators)
            {
                bytes += ind.Parameters.Length * 8L;
            }
            // The floor of 1 keeps the result positive, and the store reads a non-positive
            // estimate as "not computed".
            return Math.Max(1L, bytes);
        }
    }
}
