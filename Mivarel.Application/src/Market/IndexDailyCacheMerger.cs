/*
 * Normalizes trade dates to yyyy-MM-dd and merges local and downloaded daily bars by date. It also
 * works out the oldest date, the start date for an incremental fetch, and whether two tail bars
 * match. NormalizeTradeDate is the shared key function: merging, date comparison and the int
 * conversions all go through it. That way "20240315" and "2024-03-15" count as the same day.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Mivarel.Application.AppNode;

namespace Mivarel.Application.Market;

/// <summary>Excel 指数日线缓存合并与增量 from 计算（纯逻辑，无 Excel/文件依赖）。</summary>
public static class IndexDailyCacheMerger
{
    /// <summary>按 TradeDate（归一为 yyyy-MM-dd）去重覆盖。</summary>
    public static IReadOnlyList<MarketDailyBar> MergeByTradeDate(
        IReadOnlyList<MarketDailyBar>? local,
        IReadOnlyList<MarketDailyBar>? delta)
    {
        // An ordinal sort on yyyy-MM-dd keys is chronological, so the merged result comes out in
        // ascending date order.
        var map = new SortedDictionary<string, MarketDailyBar>(StringComparer.Ordinal);
        if (local != null)
        {
            foreach (MarketDailyBar bar in local)
            {
                string key = NormalizeTradeDate(bar.TradeDate);
                // Bars whose date cannot be normalized are dropped from the merge.
                if (key.Length == 0)
                {
                    continue;
                }
                map[key] = WithNormalizedDate(bar, key);
            }
        }

        // delta is applied after local, so a delta bar replaces a local bar with the same date;
        // within a single list, the later bar wins.
        if (delta != null)
        {
            foreach (MarketDailyBar bar in delta)
            {
                string key = NormalizeTradeDate(bar.TradeDate);
                if (key.Length == 0)
                {
                    continue;
                }
                map[key] = WithNormalizedDate(bar, key);
            }
        }

        // Example: local 2024-01-02 and 2024-01-03 plus delta 20240103 and 2024-01-04 give three
        // bars, and the 01-03 bar comes from delta with its date rewritten.
        return map.Values.ToArray();
    }

    /// <summary>返回合并集中最旧一根 K 线的 TradeDate；集合为空时返回空串。</summary>
    public static string GetOldestTradeDate(IReadOnlyList<MarketDailyBar> bars)
    {
        if (bars.Count == 0)
        {
            return string.Empty;
        }
        string oldest = NormalizeTradeDate(bars[0].TradeDate);
        for (int i = 1; i < bars.Count; i++)
        {
            string key = NormalizeTradeDate(bars[i].TradeDate);
            // Empty keys are skipped; an ordinal comparison of yyyy-MM-dd strings gives the same
            // order as the dates.
            if (key.Length > 0 && string.CompareOrdinal(key, oldest) < 0)
            {
                oldest = key;
            }
        }

        return oldest;
    }

    /// <summary>由本地缓存尾部与交易日解析增量起点（末根回溯 <paramref name="rewindDays"/> 个自然日）。</summary>
    public static string ResolveIncrementalFromDate(
        IReadOnlyList<MarketDailyBar> localBars,
        string tradeDay,
        int rewindDays = 30)
    {
        // The last element is taken as the tail, so this assumes localBars is in ascending date
        // order, as MergeByTradeDate returns it.
        string localTail = localBars.Count > 0
            ? NormalizeTradeDate(localBars[localBars.Count - 1].TradeDate)
            : string.Empty;
        if (localTail.Length == 0)
        {
            return tradeDay;
        }

        if (!DateTime.TryParseExact(
                localTail,
                "yyyy-MM-dd",
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out DateTime parsed))
        {
            return tradeDay;
        }

        // A negative rewind is clamped to 0. Example: tail 2024-03-15 with the default 30 gives
        // 2024-02-14, so the last month is fetched again.
        int days = rewindDays < 0 ? 0 : rewindDays;
        return parsed.AddDays(-days).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    }

    /// <summary>是否为同一交易日且 OHLCV/成交额一致（末根确认 / 微调判断）。</summary>
    public static bool IsSameTailBar(MarketDailyBar left, MarketDailyBar right)
    {
        // Dates are compared as yyyyMMdd ints, so differently formatted strings for the same day
        // match; all the numeric fields must be exactly equal.
        return ToYmdInt(NormalizeTradeDate(left.TradeDate)) == ToYmdInt(NormalizeTradeDate(right.TradeDate))
            && left.Open == right.Open
            && left.High == right.High
            && left.Low == right.Low
            && left.Close == right.Close
            && left.PrevClose == right.PrevClose
            && left.Volume == right.Volume
            && left.Amount == right.Amount;
    }

    public static string NormalizeTradeDate(string? tradeDate)
    {
        // null is treated as an empty string, which falls through to the empty result.
        string raw = (tradeDate ?? string.Empty).Trim();
        // Anything with dashes at positions 4 and 7 is cut to 10 characters; for example
        // "2024-03-15 09:30:00" becomes "2024-03-15".
        if (raw.Length >= 10 && raw[4] == '-' && raw[7] == '-')
        {
            return raw.Substring(0, 10);
        }
        // An 8-digit number is split by arithmetic; for example 20240315 gives y=2024, m=3, d=15,
        // which yields "2024-03-15".
        if (raw.Length == 8 && int.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out int ymd))
        {
            int y = ymd / 10000;
            int m = ymd / 100 % 100;
            int d = ymd % 100;
            if (y >= 1990 && y <= 2100 && m >= 1 && m <= 12 && d >= 1 && d <= 31)
            {
                return $"{y:D4}-{m:D2}-{d:D2}";
            }
        }
        // General invariant-culture parsing is the fallback; for example "2024/3/5" becomes
        // "2024-03-05".
        if (DateTime.TryParse(raw, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dt))
        {
            return dt.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
        // The empty string is the "unparseable" marker that the merge and oldest-date logic skip.
        return string.Empty;
    }

    public static int ToYmdInt(string tradeDate)
    {
        string normalized = NormalizeTradeDate(tradeDate);
        if (normalized.Length != 10)
        {
            return 0;
        }
        // Removing the dashes gives the int form; for example "2024-03-15" becomes 20240315. Dates
        // that cannot be parsed return 0 above.
        return int.Parse(normalized.Replace("-", string.Empty, StringComparison.Ordinal), CultureInfo.InvariantCulture);
    }

    public static string FromYmdInt(int ymd)
    {
        // Zero or a negative value gives an empty string; otherwise this reverses ToYmdInt, so
        // 20240315 becomes "2024-03-15".
        if (ymd <= 0)
        {
            return string.Empty;
        }
        int y = ymd / 10000;
        int m = ymd / 100 % 100;
        int d = ymd % 100;
        return $"{y:D4}-{m:D2}-{d:D2}";
    }

    private static MarketDailyBar WithNormalizedDate(MarketDailyBar bar, string tradeDate)
    {
        // A bar whose date is already normalized is returned as the same instance; otherwise a new
        // bar is built with only the date replaced.
        if (string.Equals(bar.TradeDate, tradeDate, StringComparison.Ordinal))
        {
            return bar;
        }
        return new MarketDailyBar(bar.Code, tradeDate, bar.Open, bar.High, bar.Low, bar.Close, bar.PrevClose, bar.Volume, bar.Amount);
    }
}
