/*
 * Helpers for paging minute-bar history backwards in time and merging the pages. Bars are ordered
 * by trade date, compared as ordinal strings, and then by minute key. A merge drops bars with a
 * blank trade date and lets later bars replace earlier ones that have the same date and minute. An
 * older-page request steps one calendar day back from the oldest date through
 * TryResolveOlderPageTip. After empty pages, TryAdvancePastEmptyOlderTip and
 * ResolveOlderPageOldest carry a frontier date forward so the next request starts there, and the
 * skipping stops after MaxEmptyOlderSkips. TrimToBudget limits how many bars stay in memory by
 * keeping either the newest or the oldest end of the sorted series.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Mivarel.Application.AppNode;

namespace Mivarel.Application.Market
{
    /// <summary>60/300 秒 K 历史分页与会话窗口合并。</summary>
    public static class IndexMinuteHistoryPaging
    {
        public const int OlderPageDays = 1;
        public const int GoldOilOlderPageDays = 1;

        /// <summary>当前窗口左端 barIndex 小于等于该值时，可画面触发下一页。</summary>
        public const int NearOldestBarThreshold = 24;

        /// <summary>
        /// TryAdvancePastEmptyOlderTip stops once the skip count reaches this value.
        /// </summary>
        public const int MaxEmptyOlderSkips = 10;

        public const int GoldOilMaxInMemoryBars = 2880;

        /// <summary>
        /// TryResolveOlderPageTip refuses any tip earlier than this day.
        /// </summary>
        private static readonly DateTime MinTradeDay = new DateTime(1990, 12, 19);

        public static bool ShouldRequestOlderPage(int viewStart)
        {
            // Any left edge at index 24 or below qualifies, including negative values.
            return viewStart <= NearOldestBarThreshold;
        }

        public static MarketMinuteBar[] TrimToLatest(IReadOnlyList<MarketMinuteBar>? bars, int budget)
        {
            return TrimToBudget(bars, budget, preferOldest: false);
        }

        /// <summary>预算内保留序列端：<paramref name="preferOldest"/> 时保留最旧端（金银油向右加载更晚 K 线）。</summary>
        public static MarketMinuteBar[] TrimToBudget(
            IReadOnlyList<MarketMinuteBar>? bars,
            int budget,
            bool preferOldest)
        {
            // Null input, empty input or a non-positive budget all give an empty array.
            if (bars == null || bars.Count == 0 || budget <= 0)
            {
                return Array.Empty<MarketMinuteBar>();
            }

            // Bars are always sorted into a new array first, so the result is ordered even when no
            // trimming is needed.
            var ordered = OrderByTradeThenMinute(bars);
            if (ordered.Length <= budget)
            {
                return ordered;
            }

            var result = new MarketMinuteBar[budget];
            if (preferOldest)
            {
                Array.Copy(ordered, 0, result, 0, budget);
            }
            else
            {
                // Keeps the newest end; for example, 3000 bars with a budget of 2880 are copied
                // starting at index 120.
                Array.Copy(ordered, ordered.Length - budget, result, 0, budget);
            }
            return result;
        }

        public static bool TryResolveOlderPageTip(string? oldestTradeDate, out string tipTradeDate)
        {
            tipTradeDate = string.Empty;
            var text = (oldestTradeDate ?? string.Empty).Trim();
            // At least ten characters, the length of yyyy-MM-dd, are required before parsing is
            // tried.
            if (text.Length < 10)
            {
                return false;
            }
            if (!DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var day))
            {
                return false;
            }

            // The tip is the previous calendar day, not the previous trading day, and it is
            // returned in yyyy-MM-dd form.
            var tip = day.AddDays(-1);
            if (tip < MinTradeDay)
            {
                return false;
            }
            tipTradeDate = tip.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            return true;
        }

        public static MarketMinuteBar[] MergeByTradeDateMinuteKey(
            IReadOnlyList<MarketMinuteBar>? existing,
            IReadOnlyList<MarketMinuteBar>? incoming)
        {
            var map = new Dictionary<string, MarketMinuteBar>(StringComparer.Ordinal);
            AppendBars(existing, map);
            // Incoming bars are added after existing ones, so on a duplicate date and minute the
            // incoming bar wins.
            AppendBars(incoming, map);
            if (map.Count == 0)
            {
                return Array.Empty<MarketMinuteBar>();
            }

            var merged = map.Values.ToArray();
            return OrderByTradeThenMinute(merged);
        }

        public static string ResolveOldestTradeDate(IReadOnlyList<MarketMinuteBar>? bars)
        {
            if (bars == null || bars.Count == 0)
            {
                return string.Empty;
            }
            // Ordinal ordering matches calendar order only when dates share a zero-padded
            // yyyy-MM-dd form.
            var ordered = OrderByTradeThenMinute(bars);
            return (ordered[0].TradeDate ?? string.Empty).Trim();
        }

        /// <summary>
        /// 空页后将虚拟边界前移至当前左缘前一交易日（不入库）。
        /// </summary>
        public static bool TryAdvancePastEmptyOlderTip(
            string? emptyTipTradeDate,
            int emptySkipCount,
            out string newFrontierTradeDate,
            out bool shouldStop)
        {
            newFrontierTradeDate = string.Empty;
            shouldStop = false;

            var tip = (emptyTipTradeDate ?? string.Empty).Trim();
            // A short tip, a skip count at the limit, or a tip that cannot step further back all
            // set shouldStop.
            if (tip.Length < 10)
            {
                shouldStop = true;
                return false;
            }

            if (emptySkipCount >= MaxEmptyOlderSkips)
            {
                shouldStop = true;
                return false;
            }

            // This only checks the step; the result is discarded, and it ensures that a request
            // bounded by this frontier can still move one more day back.
            if (!TryResolveOlderPageTip(tip, out _))
            {
                shouldStop = true;
                return false;
            }

            // The frontier is the empty tip itself, which ResolveOlderPageOldest then returns in
            // place of the series' oldest date.
            newFrontierTradeDate = tip;
            return true;
        }

        /// <summary>空页虚拟边界生效时，更早请求应以该边界为界（否则重复拉同一区间）。</summary>
        public static string ResolveOlderPageOldest(
            string? seriesOldestTradeDate,
            string? emptyFrontierTradeDate)
        {
            var frontier = (emptyFrontierTradeDate ?? string.Empty).Trim();
            // A frontier of at least ten characters takes priority over the series' oldest date.
            if (frontier.Length >= 10)
            {
                return frontier;
            }
            return (seriesOldestTradeDate ?? string.Empty).Trim();
        }

        private static string BuildKey(MarketMinuteBar bar)
        {
            var day = (bar.TradeDate ?? string.Empty).Trim();
            if (day.Length == 0)
            {
                // A blank trade date gives an empty key, which AppendBars uses to skip the bar.
                return string.Empty;
            }
            return day + "|" + bar.MinuteKey.ToString(CultureInfo.InvariantCulture);
        }

        private static MarketMinuteBar[] OrderByTradeThenMinute(IReadOnlyList<MarketMinuteBar> bars)
        {
            return bars
                .OrderBy(static b => b.TradeDate ?? string.Empty, StringComparer.Ordinal)
                .ThenBy(static b => b.MinuteKey)
                .ToArray();
        }

        private static void AppendBars(
            IReadOnlyList<MarketMinuteBar>? source,
            Dictionary<string, MarketMinuteBar> map)
        {
            if (source == null)
            {
                return;
            }
            foreach (var bar in source)
            {
                var key = BuildKey(bar);
                if (key.Length == 0)
                {
                    continue;
                }
                // Assigning through the indexer overwrites, so the last bar seen for a key is the
                // one kept.
                map[key] = bar;
            }
        }
    }
}
