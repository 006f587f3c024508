/*
 * Turns price series into plot coordinates for the index line charts, with y growing downward so
 * higher prices sit nearer the top. MapLine spaces values evenly. MapMinuteLine places A-share
 * bars on a fixed 242-slot session axis, or, for a continuous timeline, places them by wall-clock
 * time through FundDetailGuZhiTrendPresenter. TryResolveMinuteX and ResolveMinuteCrosshairX reuse
 * the same x mapping for single bars and the crosshair, and ShouldBreakMinutePath decides where
 * the drawn path splits. Every y-range goes through ResolveValueRange, which widens flat series,
 * takes in the reference value and pads both ends.
 */
using System.Collections.Generic;
using System.Linq;
using Mivarel.Application.AppNode;

namespace Mivarel.Presentation;

/// <summary>将行情序列映射为折线图坐标（<c>MapLine</c> 自动留出 Y 边距；A 股分时用 <c>MapMinuteLine</c> 固定码盘）。</summary>
public static class IndexMarketChartMapper
{
    /// <summary>A 股日内全交易日槽位数（09:30–11:30、13:00–15:00 每分钟 1 根）。</summary>
    public const int SessionSlotCount = 242;

    /// <summary>
    /// The last slot index, 241, is the denominator in SessionIndexToRatio, so slot 241 maps to the
    /// right edge.
    /// </summary>
    public const int SessionLastIndex = SessionSlotCount - 1;

    /// <summary>相邻 bar 间隔超过此分钟数视为缺口，折线断开。</summary>
    public const int ContinuousGapBreakMinutes = 5;

    /// <summary>午休跳边界：11:30 → 13:00 的间隔分钟数。</summary>
    public const int AshareLunchGapMinutes = 90;

    public static IndexMarketLineChart MapLine(
        IReadOnlyList<double> values,
        double width,
        double height,
        double? referenceValue = null)
    {
        // A width or height below 2 cannot hold a line. An empty list would also make the Min/Max
        // in ResolveValueRange throw, so this check must stay before that call.
        if (values.Count == 0 || width < 2 || height < 2)
            return IndexMarketLineChart.Empty;

        ResolveValueRange(values, referenceValue, out var min, out var max, out var range);

        var points = new List<IndexMarketChartPoint>(values.Count);
        for (var i = 0; i < values.Count; i++)
        {
            // A single value is centred. Otherwise values are spaced evenly, with the first at 0
            // and the last at width.
            var x = values.Count == 1 ? width * 0.5 : width * i / (values.Count - 1);
            // Example: for values 10 and 20, height 100 and no reference, the range is padded to
            // 9.2–20.8 (span 11.6). The value 10 then lands at about y 93.1 and 20 at about y 6.9.
            var y = height - (values[i] - min) / range * height;
            y = IndexMarketLinePathSegments.ClampPlotY(y, height);
            points.Add(new IndexMarketChartPoint(x, y));
        }

        return new IndexMarketLineChart(
            points,
            min,
            max,
            ResolveReferenceY(referenceValue, min, range, height));
    }

    /// <summary>
    /// 分时折线 / 面积图：横坐标为 242 槽固定码盘（09:30–11:30→0–120，13:00–15:00→121–241）。
    /// 连续交易时间轴改按自然时间分布。
    /// </summary>
    public static IndexMarketLineChart MapMinuteLine(
        IReadOnlyList<double> prices,
        IReadOnlyList<int> minuteKeys,
        double width,
        double height,
        double? referenceValue = null,
        string? timeline = null,
        string? tradeDate = null,
        DateTime? now = null,
        IReadOnlyList<string>? tradeDates = null)
    {
        if (prices.Count == 0 || width < 2 || height < 2)
            return IndexMarketLineChart.Empty;

        // Only indexes present in both lists are plotted. Without minute keys the series falls
        // back to the even spacing of MapLine.
        var count = Math.Min(prices.Count, minuteKeys?.Count ?? 0);
        if (count <= 0)
            return MapLine(prices, width, height, referenceValue);

        if (IndexMarketSessionTimeline.IsContinuousTimeline(timeline))
        {
            return MapMinuteLineContinuous(
                prices,
                minuteKeys!,
                count,
                width,
                height,
                referenceValue,
                timeline,
                tradeDate,
                now,
                tradeDates);
        }

        // The value range is taken from every price, including those past count and those whose
        // key falls outside the session and is skipped below.
        ResolveValueRange(prices, referenceValue, out var min, out var max, out var range);

        var points = new List<IndexMarketChartPoint>(count);
        for (var i = 0; i < count; i++)
        {
            // Keys outside 09:30–11:30 and 13:00–15:00 have no slot and are dropped. If all keys
            // are dropped, the chart is empty.
            if (!TryMinuteKeyToSessionIndex(minuteKeys![i], out var slot))
                continue;
            var x = SessionIndexToX(slot, width);
            var y = height - (prices[i] - min) / range * height;
            y = IndexMarketLinePathSegments.ClampPlotY(y, height);
            points.Add(new IndexMarketChartPoint(x, y));
        }

        if (points.Count == 0)
            return IndexMarketLineChart.Empty;

        return new IndexMarketLineChart(
            points,
            min,
            max,
            ResolveReferenceY(referenceValue, min, range, height));
    }

    /// <summary>
    /// 连续交易时间轴：X 按 bar 的自然时间分布，晚于当前时间的 bar 跳过。
    /// </summary>
    private static IndexMarketLineChart MapMinuteLineContinuous(
        IReadOnlyList<double> prices,
        IReadOnlyList<int> minuteKeys,
        int count,
        double width,
        double height,
        double? referenceValue,
        string? timeline,
        string? tradeDate,
        DateTime? now,
        IReadOnlyList<string>? tradeDates)
    {
        // When now is null, each variable reads DateTime.Now. wall goes to the date-composition
        // and ratio helpers, while xWall only filters out bars later than it.
        var wall = now ?? DateTime.Now;
        var xWall = now ?? DateTime.Now;

        var anchored = new List<(DateTime At, double Price)>(count);
        for (var i = 0; i < count; i++)
        {
            if (!IndexMarketSessionTimeline.TryComposeSessionDateTime(
                    IndexMarketSessionTimeline.ResolveBarTradeDate(tradeDates, i, tradeDate),
                    minuteKeys[i],
                    timeline,
                    wall,
                    out var at))
            {
                continue;
            }

            if (at > xWall)
                continue;

            anchored.Add((at, prices[i]));
        }

        if (anchored.Count == 0)
            return IndexMarketLineChart.Empty;

        // Bars are sorted by time before the ratios are built, so input order need not be
        // chronological. The value range below uses only the bars that were kept.
        anchored.Sort((a, b) => a.At.CompareTo(b.At));

        var barTimes = anchored.Select(t => t.At).ToList();
        var filtered = anchored.Select(t => t.Price).ToList();

        var xRatios = FundDetailGuZhiTrendPresenter.BuildWallClockXRatios(barTimes, timeline, wall);

        ResolveValueRange(filtered, referenceValue, out var min, out var max, out var range);

        var points = new List<IndexMarketChartPoint>(barTimes.Count);
        for (var i = 0; i < barTimes.Count; i++)
        {
            // A bar without a ratio falls back to 0, and every ratio is clamped to 0–1 so x stays
            // inside the plot.
            var ratio = i < xRatios.Count ? xRatios[i] : 0.0;
            var x = width * Math.Clamp(ratio, 0.0, 1.0);
            var y = height - (filtered[i] - min) / range * height;
            y = IndexMarketLinePathSegments.ClampPlotY(y, height);
            points.Add(new IndexMarketChartPoint(x, y));
        }

        return new IndexMarketLineChart(
            points,
            min,
            max,
            ResolveReferenceY(referenceValue, min, range, height));
    }

    /// <summary>由 <c>HHmm</c> 解析交易日内固定码盘 X（不依赖 <c>sparkPrices</c> 索引）。</summary>
    public static bool TryResolveMinuteX(
        int minuteKey,
        double width,
        out double x,
        string? timeline = null,
        string? tradeDate = null,
        DateTime? now = null,
        IReadOnlyList<int>? windowMinuteKeys = null,
        IReadOnlyList<string>? tradeDates = null,
        int barIndex = -1)
    {
        x = 0;
        if (width < 1)
            return false;

        if (IndexMarketSessionTimeline.IsContinuousTimeline(timeline))
        {
            var wall = now ?? DateTime.Now;
            var barTradeDate = barIndex >= 0
                ? IndexMarketSessionTimeline.ResolveBarTradeDate(tradeDates, barIndex, tradeDate)
                : tradeDate ?? string.Empty;
            if (!IndexMarketSessionTimeline.TryComposeSessionDateTime(
                    barTradeDate,
                    minuteKey,
                    timeline,
                    wall,
                    out var target))
            {
                return false;
            }

            // Bar times are rebuilt for the whole window, so the ratio for this key is computed
            // among its neighbours. If the target is missing it is added and the list re-sorted;
            // if no window key resolves, the target is used alone.
            var barTimes = new List<DateTime>();
            if (windowMinuteKeys is { Count: > 0 })
            {
                for (var i = 0; i < windowMinuteKeys.Count; i++)
                {
                    if (IndexMarketSessionTimeline.TryComposeSessionDateTime(
                            IndexMarketSessionTimeline.ResolveBarTradeDate(tradeDates, i, tradeDate),
                            windowMinuteKeys[i],
                            timeline,
                            wall,
                            out var at))
                    {
                        barTimes.Add(at);
                    }
                }
            }

            if (barTimes.Count == 0)
                barTimes.Add(target);
            else if (!barTimes.Contains(target))
            {
                barTimes.Add(target);
                barTimes.Sort();
            }

            var ratios = FundDetailGuZhiTrendPresenter.BuildWallClockXRatios(barTimes, timeline, wall);
            var idx = barTimes.IndexOf(target);
            if (idx < 0 || idx >= ratios.Count)
                return false;

            x = width * Math.Clamp(ratios[idx], 0.0, 1.0);
            return true;
        }

        // Fixed-axis case. Example: key 1400 gives slot 121 + 60 = 181, so x is width × 181/241.
        if (!TryMinuteKeyToSessionIndex(minuteKey, out var slot))
            return false;

        x = SessionIndexToX(slot, width);
        return true;
    }

    public static bool TryMinuteKeyToSessionIndex(int minuteKey, out int sessionIndex)
    {
        sessionIndex = 0;
        var key = NormalizeMinuteKey(minuteKey);
        // The key is read as HHmm: 1045 splits into hour 10 and minute 45. Minutes above 59 are
        // rejected, not carried into the hour.
        var hour = key / 100;
        var minute = key % 100;
        if (minute > 59)
            return false;

        var totalMinutes = hour * 60 + minute;
        const int sessionAmStart = 9 * 60 + 30; // 570
        const int sessionAmEnd = 11 * 60 + 30;
        const int sessionPmStart = 13 * 60;
        const int sessionPmEnd = 15 * 60;

        // Morning 09:30–11:30 inclusive maps to slots 0–120 (10:45 → 75). The afternoon
        // 13:00–15:00 maps to 121–241, so 11:30 and 13:00 sit in adjacent slots.
        if (totalMinutes is >= sessionAmStart and <= sessionAmEnd)
        {
            sessionIndex = totalMinutes - sessionAmStart;
            return true;
        }

        if (totalMinutes is >= sessionPmStart and <= sessionPmEnd)
        {
            sessionIndex = 121 + (totalMinutes - sessionPmStart);
            return true;
        }

        // Negative keys become 0 (00:00). Like any time outside both sessions, they return false
        // with sessionIndex 0.
        return false;
    }

    public static double SessionIndexToRatio(int sessionIndex) =>
        Math.Clamp(sessionIndex, 0, SessionLastIndex) / (double)SessionLastIndex;

    public static double SessionIndexToX(int sessionIndex, double width) =>
        width * SessionIndexToRatio(sessionIndex);

    /// <summary>准星竖线 X（不得超过最后一条有效 bar）。</summary>
    public static double ResolveMinuteCrosshairX(
        double pointerX,
        IReadOnlyList<int>? minuteKeys,
        double width,
        string? timeline = null,
        string? tradeDate = null,
        DateTime? now = null,
        IReadOnlyList<string>? tradeDates = null)
    {
        // Without keys or a usable width, the pointer is only clamped to the plot.
        if (minuteKeys is null || minuteKeys.Count == 0 || width < 1)
            return Math.Clamp(pointerX, 0, Math.Max(0, width));

        if (!TryResolveMinuteX(
                minuteKeys[^1],
                width,
                out var maxX,
                timeline,
                tradeDate,
                now,
                minuteKeys,
                tradeDates,
                minuteKeys.Count - 1))
        {
            return Math.Clamp(pointerX, 0, width);
        }

        // The crosshair cannot pass the x of the last bar. If that x cannot be resolved, only the
        // plot width limits it.
        return Math.Clamp(Math.Min(pointerX, maxX), 0, width);
    }

    /// <summary>
    /// 相邻采样（日切换须能断开）。A 股：11:30→13:00 为午休跳边界不断线；
    /// 港股等连续轴：自然间隔 &gt; <see cref="ContinuousGapBreakMinutes"/> 即断线。
    /// </summary>
    public static bool ShouldBreakMinutePath(int prevMinuteKey, int nextMinuteKey, string? timeline = null)
    {
        var prevTotal = MinuteKeyToTotalMinutes(prevMinuteKey);
        var nextTotal = MinuteKeyToTotalMinutes(nextMinuteKey);
        // A backward step is read as crossing midnight. For 2358 → 0003 the totals are 1438 and
        // 1443, a 5-minute gap that does not break a continuous line. For 1500 → 0930 the gap is
        // 1110 minutes, which breaks.
        if (nextTotal < prevTotal)
            nextTotal += 24 * 60;

        var gap = nextTotal - prevTotal;

        if (IndexMarketSessionTimeline.IsContinuousTimeline(timeline))
            return gap > ContinuousGapBreakMinutes;

        // On the A-share axis, 11:30 → 13:00 stays joined, and so does any other 90-minute gap.
        // Gaps of 5 minutes or less never break on either axis.
        if (NormalizeMinuteKey(prevMinuteKey) == 1130 && NormalizeMinuteKey(nextMinuteKey) == 1300)
            return false;

        return gap > ContinuousGapBreakMinutes && gap != AshareLunchGapMinutes;
    }

    public static string FormatMinuteKey(int minuteKey)
    {
        // Out-of-range keys are clamped to 0–2359 and minutes above 59 are shown as 59, so 975
        // formats as "09:59".
        var key = System.Math.Clamp(NormalizeMinuteKey(minuteKey), 0, 2359);
        var hour = key / 100;
        var minute = key % 100;
        if (minute > 59)
            minute = 59;
        return $"{hour:D2}:{minute:D2}";
    }

    private static int MinuteKeyToTotalMinutes(int minuteKey)
    {
        var key = NormalizeMinuteKey(minuteKey);
        var hour = key / 100;
        var minute = key % 100;
        // This caps minutes the same way as FormatMinuteKey but does not clamp the hour, so totals
        // above 1439 are possible.
        if (minute > 59)
            minute = 59;
        return hour * 60 + minute;
    }

    private static int NormalizeMinuteKey(int minuteKey)
    {
        return minuteKey >= 0 ? minuteKey : 0;
    }


    private static void ResolveValueRange(
        IReadOnlyList<double> values,
        double? referenceValue,
        out double min,
        out double max,
        out double range)
    {
        // Callers ensure values is non-empty; Min and Max would throw otherwise.
        min = values.Min();
        max = values.Max();

        if (referenceValue is { } reference && double.IsFinite(reference))
        {
            // 「昨收」须落在绘图带内。
            min = Math.Min(min, reference);
            max = Math.Max(max, reference);
        }

        // A flat series gets a span of 2 around its value before padding. Example: all values 5
        // give 4–6, which becomes 3.84–6.16 after the 8% padding.
        if (Math.Abs(max - min) < 1e-9)
        {
            max = min + 1;
            min = min - 1;
        }

        // 上下各留出价差 8% 的边距。
        const double valuePaddingRatio = 0.08;
        var valuePadding = (max - min) * valuePaddingRatio;

        min -= valuePadding;
        max += valuePadding;
        // The 1e-9 floor keeps the division in the y transform away from zero.
        range = Math.Max(1e-9, max - min);
    }

    private static double? ResolveReferenceY(
        double? referenceValue,
        double min,
        double range,
        double height)
    {
        if (referenceValue is not { } reference || !double.IsFinite(reference))
            return null;

        // This uses the same transform as the plotted points but skips ClampPlotY, so the
        // reference y can fall outside 0–height.
        return height - (reference - min) / range * height;
    }
}
