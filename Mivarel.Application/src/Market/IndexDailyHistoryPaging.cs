/*
 * Works out date windows for paging daily index history. The first screen covers one year back
 * from the trade day. Each older page covers two years ending the day before the current oldest
 * bar. Every computed date is clamped to the MinTradeDay floor. ShouldRequestOlderPage decides
 * from the view position when to ask for the next older page.
 */
using System;
using System.Globalization;

namespace Mivarel.Application.Market;

/// <summary>指数日线窗口分页（纯逻辑，与 Excel 帮手解耦）。</summary>
public static class IndexDailyHistoryPaging
{
    /// <summary>首屏拉最近 N <b>年</b>（非「约束返回 bar 条数」）。交易日 bar 条数随 <see cref="ResolveInitialFromDate"/> 变化。</summary>
    public const int InitialWindowYears = 1;

    /// <summary>左滚到最左边缘时向更早再拉 N <b>年</b>。</summary>
    public const int OlderPageYears = 2;

    /// <summary>当 view.Start &lt;= 该值时触发一次「加载更早历史」。</summary>
    public const int NearOldestBarThreshold = 24;

    /// <summary>
    /// This is the floor for every computed window; no from date goes earlier than this.
    /// </summary>
    private static readonly DateTime MinTradeDay = new(1990, 12, 19);

    /// <summary>由交易日返回首屏「最近 N 年」的起始日 yyyy-MM-dd。</summary>
    public static string ResolveInitialFromDate(string tradeDay)
    {
        // If the trade day cannot be parsed, it is returned unchanged as the from date.
        if (!DateTime.TryParse(tradeDay, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime end))
        {
            return tradeDay;
        }

        // Example: a trade day of 2024-03-15 gives a from date of 2023-03-15.
        DateTime from = end.AddYears(-InitialWindowYears);
        if (from < MinTradeDay)
        {
            from = MinTradeDay;
        }
        return from.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// 由当前最旧 TradeDate 解析更早一页的 [from,to]（to=旧最旧前一日，from=再回 N 年）。
    /// 旧最旧本身不重复请求。
    /// </summary>
    public static bool TryResolveOlderPage(string oldestTradeDate, out string fromDate, out string toDate)
    {
        fromDate = string.Empty;
        toDate = string.Empty;
        // Any format that NormalizeTradeDate accepts, such as "20230315", can be used here.
        string normalized = IndexDailyCacheMerger.NormalizeTradeDate(oldestTradeDate);
        if (normalized.Length == 0)
        {
            return false;
        }
        if (!DateTime.TryParseExact(
                normalized,
                "yyyy-MM-dd",
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out DateTime oldest))
        {
            return false;
        }
        // When the oldest bar is already at or before the floor, there is nothing older to
        // request.
        if (oldest <= MinTradeDay)
        {
            return false;
        }

        // The window ends the day before the current oldest bar, so that bar is not fetched again.
        // For example, oldest 2023-03-15 gives to=2023-03-14 and from=2021-03-14.
        DateTime olderEnd = oldest.AddDays(-1);
        if (olderEnd < MinTradeDay)
        {
            return false;
        }

        DateTime olderStart = olderEnd.AddYears(-OlderPageYears);
        if (olderStart < MinTradeDay)
        {
            olderStart = MinTradeDay;
        }

        fromDate = olderStart.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        toDate = olderEnd.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        // An ordinal comparison is valid here because both strings use the yyyy-MM-dd format.
        return string.CompareOrdinal(fromDate, toDate) <= 0;
    }

    /// <summary>view（1-based）起点是否接近数据最旧边缘，应请求更早页。</summary>
    public static bool ShouldRequestOlderPage(int viewStart) => viewStart <= NearOldestBarThreshold;
}
