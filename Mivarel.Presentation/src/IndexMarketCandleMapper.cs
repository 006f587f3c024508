/*
 * Turns daily OHLC bars into screen geometry for a candlestick chart: wick and body coordinates
 * for each bar, plus SMA/EMA overlay polylines that share one price-to-Y mapping. The public
 * MapCandles maps a whole list. MapDailyViewportCandles cuts a window from the full history and
 * scales Y on that window alone, but computes averages over the full history and reads them at the
 * window's offset. Both go through the private MapCandles, which resolves the price range, pads
 * it, lays bars into equal-width slots and appends overlay lines. The hit-test methods reverse the
 * X mapping, by slot arithmetic for daily bars and by nearest resolved position for minute charts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivarel.Presentation;

/// <summary>指数日线 OHLC 数据</summary>
public sealed record IndexMarketOhlcBar(
    string TradeDate,
    double Open,
    double High,
    double Low,
    double Close,
    double PrevClose,
    double Volume,
    double Amount);

/// <summary>单根蜡烛几何</summary>
public sealed record IndexMarketCandleGeom(
    double CenterX,
    double HighY,
    double LowY,
    double BodyTopY,
    double BodyHeight,
    double BodyWidth,
    bool IsUp);

/// <summary>均线单条折线屏幕坐标</summary>
public sealed record IndexMarketMaLine(
    int Period,
    IReadOnlyList<IndexMarketChartPoint> Points,
    bool UseEma = false);

/// <summary>蜡烛图纯 C# 转换器</summary>
public static class IndexMarketCandleMapper
{
    /// <summary>未指定 MA 周期时使用的默认值 5/10/30</summary>
    public static readonly int[] DefaultMaPeriods = { 5, 10, 30 };

    /// <summary>默认 EMA 周期 5/10/20</summary>
    public static readonly int[] DefaultEmaPeriods = { 5, 10, 20 };

    /// <summary>
    /// 是否为 QuantChart 默认 MA 周期 8/21/377。
    /// </summary>
    public static bool IsQuantChartDefaultMaPeriods(IReadOnlyList<int> periods)
    {
        // The check only passes with exactly three periods.
        if (periods.Count != 3)
            return false;

        // Sorting lets an order such as 377, 8, 21 match, while a list with a repeated value such
        // as 8, 8, 21 still fails.
        var sorted = periods.OrderBy(x => x).ToArray();
        return sorted[0] == 8 && sorted[1] == 21 && sorted[2] == 377;
    }

    /// <summary>
    /// Keeps a running sum over a sliding window, so the output is as long as the input and the
    /// first period-1 entries are NaN. For example, closes 1, 2, 3, 4 with period 3 give NaN, NaN,
    /// 2, 3. Empty input or a period of 0 or less gives an empty array, and AppendOverlayLines then
    /// finds no points.
    /// </summary>
    public static double[] ComputeSma(IReadOnlyList<double> closes, int period)
    {
        if (closes.Count == 0 || period <= 0)
            return Array.Empty<double>();

        var result = new double[closes.Count];
        double sum = 0;
        for (var i = 0; i < closes.Count; i++)
        {
            sum += closes[i];
            // Once i reaches period, the close that leaves the window is removed, so the sum
            // covers exactly the last period closes.
            if (i >= period)
                sum -= closes[i - period];

            // Fewer than period values have been seen so far, so no average is defined yet.
            if (i + 1 < period)
                result[i] = double.NaN;
            else
                result[i] = sum / period;
        }

        return result;
    }

    public static double[] ComputeVolumeSma(IReadOnlyList<double> values, int period)
        => ComputeSma(values, period);

    /// <summary>
    /// Maps the whole list: no right padding, a 6% range pad, and averages computed on the bars
    /// themselves at offset 0.
    /// </summary>
    public static IndexMarketCandleChart MapCandles(
        IReadOnlyList<IndexMarketOhlcBar> bars,
        double width,
        double height,
        IReadOnlyList<int>? maPeriods = null,
        IReadOnlyList<int>? emaPeriods = null)
        => MapCandles(bars, width, height, maPeriods, emaPeriods, alignIndexDailyPriceStep: false, maSourceBars: null, maSourceOffset: 0);

    /// <summary>
    /// 日线视口：仅绘制 [viewStart, viewStart+viewCount)，主图 Y 轴由可见窗口独立定标；
    /// MA 等仍由 <paramref name="allBars"/> 全周期序列计算后按同一 viewStart 对齐。
    /// </summary>
    public static IndexMarketCandleChart MapDailyViewportCandles(
        IReadOnlyList<IndexMarketOhlcBar> allBars,
        int viewStart,
        int viewCount,
        double width,
        double height,
        IReadOnlyList<int>? maPeriods = null,
        IReadOnlyList<int>? emaPeriods = null,
        double? forceMin = null,
        double? forceMax = null,
        IndexMarketSeriesCache? seriesCache = null)
    {
        if (allBars.Count == 0 || viewCount <= 0 || width < 4 || height < 4)
            return IndexMarketCandleChart.Empty;

        var start = IndexMarketDailyViewport.ClampStart(viewStart, allBars.Count, viewCount);
        // Recomputing the length keeps the window inside allBars even when start plus viewCount
        // would run past the end.
        var len = Math.Min(viewCount, allBars.Count - start);
        if (len <= 0)
            return IndexMarketCandleChart.Empty;

        // Only the window is drawn, but maSourceOffset is set to start, so the overlay value for
        // window index i is read from series[start + i] of the full history.
        var window = new IndexMarketOhlcBar[len];
        for (var i = 0; i < len; i++)
            window[i] = allBars[start + i];

        return MapCandles(
            window,
            width,
            height,
            maPeriods,
            emaPeriods,
            alignIndexDailyPriceStep: true,
            maSourceBars: allBars,
            maSourceOffset: start,
            forceMin: forceMin,
            forceMax: forceMax,
            seriesCache: seriesCache);
    }

    private static IndexMarketCandleChart MapCandles(
        IReadOnlyList<IndexMarketOhlcBar> bars,
        double width,
        double height,
        IReadOnlyList<int>? maPeriods,
        IReadOnlyList<int>? emaPeriods,
        bool alignIndexDailyPriceStep,
        IReadOnlyList<IndexMarketOhlcBar>? maSourceBars,
        int maSourceOffset,
        double? forceMin = null,
        double? forceMax = null,
        IndexMarketSeriesCache? seriesCache = null)
    {
        if (bars.Count == 0 || width < 4 || height < 4)
            return IndexMarketCandleChart.Empty;

        // If no usable positive range is found, scans backward for the latest positive close (or
        // that bar's open) and falls back to 1. It then builds a range around that price with
        // ExpandFlatPriceRange. A range narrower than 1e-9 is widened the same way, because the Y
        // mapping divides by it.
        if (!IndexMarketAxisPresenter.TryResolvePositiveOhlcRange(bars, forceMin, forceMax, out var min, out var max))
        {
            var fallbackClose = 1d;
            for (var i = bars.Count - 1; i >= 0; i--)
            {
                var bar = bars[i];
                if (IndexMarketAxisPresenter.IsPositivePrice(bar.Close))
                {
                    fallbackClose = bar.Close;
                    break;
                }

                if (IndexMarketAxisPresenter.IsPositivePrice(bar.Open))
                {
                    fallbackClose = bar.Open;
                    break;
                }
            }

            (min, max) = IndexMarketAxisPresenter.ExpandFlatPriceRange(fallbackClose);
        }
        else if (Math.Abs(max - min) < 1e-9)
        {
            (min, max) = IndexMarketAxisPresenter.ExpandFlatPriceRange(min);
        }

        // Viewport mode takes its range from the axis presenter's screen margins. Otherwise the
        // range is padded 6% on each side, so 100–200 becomes 94–206.
        if (alignIndexDailyPriceStep)
            (min, max) = IndexMarketAxisPresenter.ResolveScreenPriceRange(
                min,
                max,
                IndexMarketAxisPresenter.ScreenPriceTopMargin,
                IndexMarketAxisPresenter.ScreenPriceBottomMargin);
        else
        {
            var pad = (max - min) * 0.06;
            min -= pad;
            max += pad;
        }

        // Guards the divisions below against a zero range.
        var range = Math.Max(1e-9, max - min);
        // Viewport mode reserves 8 empty slots on the right. For example, 60 bars at width 680
        // give 68 slots of 10 px and bodies 6.2 px wide. HitTestIndex needs rightEmptySlots set to
        // 8 to match.
        var rightPad = alignIndexDailyPriceStep ? 8 : 0;
        var slotCount = bars.Count + rightPad;
        var slot = width / slotCount;
        // The body takes 62% of a slot but is never narrower than 1 px.
        var bodyWidth = Math.Max(1, slot * 0.62);
        var candles = new List<IndexMarketCandleGeom>(bars.Count);

        for (var i = 0; i < bars.Count; i++)
        {
            var bar = bars[i];
            // Fields that are not positive fall back in order: close to min, open to close, and
            // high/low to the body edges. The clamps below then stretch the wick so it always
            // encloses the body.
            var close = IndexMarketAxisPresenter.IsPositivePrice(bar.Close) ? bar.Close : min;
            var open = IndexMarketAxisPresenter.IsPositivePrice(bar.Open) ? bar.Open : close;
            var high = IndexMarketAxisPresenter.IsPositivePrice(bar.High) ? bar.High : Math.Max(open, close);
            var low = IndexMarketAxisPresenter.IsPositivePrice(bar.Low) ? bar.Low : Math.Min(open, close);

            if (high < Math.Max(open, close))
                high = Math.Max(open, close);
            if (low > Math.Min(open, close))
                low = Math.Min(open, close);
            // Candles sit at slot centres, and overlay points use the same formula, so the lines
            // line up with the bars.
            var centerX = slot * i + slot * 0.5;
            // Y is inverted, so min maps to height and max maps to 0. With min 100, range 100 and
            // height 200, a price of 150 maps to 100.
            var highY = height - (high - min) / range * height;
            var lowY = height - (low - min) / range * height;
            var openY = height - (open - min) / range * height;
            var closeY = height - (close - min) / range * height;

            var bodyTop = Math.Min(openY, closeY);
            var bodyBottom = Math.Max(openY, closeY);
            // A 1 px minimum keeps bodies with open equal to close visible.
            var bodyHeight = Math.Max(1, bodyBottom - bodyTop);

            // IsUp is close >= open, so an unchanged bar counts as up.
            candles.Add(new IndexMarketCandleGeom(
                centerX,
                highY,
                lowY,
                bodyTop,
                bodyHeight,
                bodyWidth,
                close >= open));
        }

        // Null MA periods use the 5/10/30 defaults, and null EMA periods draw no EMA lines. An
        // explicitly empty MA list draws no MA lines.
        var maPeriodsArray = maPeriods?.ToArray() ?? DefaultMaPeriods;
        var emaPeriodsArray = emaPeriods?.ToArray() ?? Array.Empty<int>();
        var maSource = maSourceBars ?? bars;
        // The cache is used only in viewport mode. When it is used, closes are not extracted and
        // each series comes from the cache, indexed with the same offset.
        var seriesCacheActive = maSourceBars != null ? seriesCache : null;
        var maCloses = seriesCacheActive != null
            ? Array.Empty<double>()
            : maSource.Select(bar => bar.Close).ToArray();
        // MA lines are appended before EMA lines, each group in the order its periods were given.
        var maLines = new List<IndexMarketMaLine>(maPeriodsArray.Length + emaPeriodsArray.Length);

        AppendOverlayLines(
            maLines,
            maCloses,
            maPeriodsArray,
            useEma: false,
            barCount: bars.Count,
            maSourceOffset: maSourceOffset,
            slot: slot,
            height: height,
            min: min,
            range: range,
            seriesCache: seriesCacheActive);
        AppendOverlayLines(
            maLines,
            maCloses,
            emaPeriodsArray,
            useEma: true,
            barCount: bars.Count,
            maSourceOffset: maSourceOffset,
            slot: slot,
            height: height,
            min: min,
            range: range,
            seriesCache: seriesCacheActive);

        // The returned min and max are the padded range actually used for the Y mapping, returned
        // together with the slot width.
        return new IndexMarketCandleChart(candles, maLines, min, max, slot);
    }

    private static void AppendOverlayLines(
        List<IndexMarketMaLine> target,
        double[] closes,
        IReadOnlyList<int> periods,
        bool useEma,
        int barCount,
        int maSourceOffset,
        double slot,
        double height,
        double min,
        double range,
        IndexMarketSeriesCache? seriesCache = null)
    {
        foreach (var period in periods)
        {
            // Periods below 1 are skipped without adding a line.
            if (period < 1)
                continue;

            var series = seriesCache != null
                ? (useEma ? seriesCache.PriceEma(period) : seriesCache.PriceSma(period))
                : (useEma
                    ? IndexMarketIndicatorEngine.ComputeEma(closes, period)
                    : ComputeSma(closes, period));
            // Points are added only where the series has a value, so a line starts after its
            // warm-up NaNs. When the series is too short, the line can have no points at all.
            var points = new List<IndexMarketChartPoint>();
            for (var i = 0; i < barCount; i++)
            {
                var sourceIndex = maSourceOffset + i;
                if (sourceIndex < 0 || sourceIndex >= series.Length || double.IsNaN(series[sourceIndex]))
                    continue;

                var x = slot * i + slot * 0.5;
                var y = height - (series[sourceIndex] - min) / range * height;
                points.Add(new IndexMarketChartPoint(x, y));
            }

            target.Add(new IndexMarketMaLine(period, points, useEma));
        }
    }

    /// <summary>根据鼠标 X 与画布宽度反算 bar 索引（rightEmptySlots 为右侧留白 slot 数）</summary>
    public static int HitTestIndex(double pointerX, int count, double width, int rightEmptySlots = 0)
    {
        if (count <= 0 || width < 1)
            return -1;

        // The slot count includes the right padding, so a pointer over the padding returns -1. For
        // example, with count 60, rightEmptySlots 8, width 680 and x 605, floor(605 / 680 * 68) =
        // 60, which returns -1.
        var slotCount = count + Math.Max(0, rightEmptySlots);
        var index = (int)Math.Floor(pointerX / width * slotCount);
        if (index < 0 || index >= count)
            return -1;

        return index;
    }

    /// <summary>
    /// 分钟图命中测试：连续时间轴按屏幕 X 反算离散索引（与 <see cref="IndexMarketChartMapper.MapMinute"/> 同一坐标源）。
    /// </summary>
    public static int HitTestMinuteIndex(
        double pointerX,
        IReadOnlyList<int> minuteKeys,
        double width,
        string? timeline = null,
        string? tradeDate = null,
        DateTime? now = null,
        IReadOnlyList<string>? tradeDates = null)
    {
        if (minuteKeys == null || minuteKeys.Count == 0 || width < 1)
            return -1;

        // On a continuous timeline the nearest resolved X wins. The pointer is capped at the last
        // point's X, so a pointer past the data hits the last bar.
        if (IndexMarketSessionTimeline.IsContinuousTimeline(timeline))
        {
            // If the last key's X cannot be resolved, the last index is returned directly.
            if (!IndexMarketChartMapper.TryResolveMinuteX(minuteKeys[^1], width, out var lastX, timeline, tradeDate, now, minuteKeys, tradeDates, minuteKeys.Count - 1))
                return minuteKeys.Count - 1;

            var clampedX = Math.Clamp(Math.Min(pointerX, lastX), 0, width);
            var bestIndex = -1;
            var bestDistance = double.MaxValue;
            for (var i = 0; i < minuteKeys.Count; i++)
            {
                // Keys whose X cannot be resolved are skipped, and -1 is returned if none resolve.
                if (!IndexMarketChartMapper.TryResolveMinuteX(minuteKeys[i], width, out var x, timeline, tradeDate, now, minuteKeys, tradeDates, i))
                    continue;

                // The strict comparison means ties keep the earlier index.
                var distance = Math.Abs(x - clampedX);
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    bestIndex = i;
                }
            }

            return bestIndex;
        }

        // 指针位于最后一个数据点之后的时段时，直接命中最后一点。
        var normalized = Math.Clamp(pointerX, 0, width) / width;
        // Maps the pointer fraction onto session slots 0–241. A pointer at a quarter of the width
        // gives round(60.25) = 60.
        var session = (int)Math.Round(normalized * 241);
        session = Math.Clamp(session, 0, 241);

        if (IndexMarketChartMapper.TryMinuteKeyToSessionIndex(minuteKeys[^1], out var lastSession) && session > lastSession)
            return minuteKeys.Count - 1;

        // Finds the key whose session index is closest to the pointer's. Unparseable keys are
        // skipped, ties keep the earlier index, and -1 is returned if no key parses.
        var bestIdx = -1;
        var minDistance = int.MaxValue;
        for (var i = 0; i < minuteKeys.Count; i++)
        {
            if (!IndexMarketChartMapper.TryMinuteKeyToSessionIndex(minuteKeys[i], out var keySession))
                continue;

            var distance = Math.Abs(keySession - session);
            if (distance < minDistance)
            {
                minDistance = distance;
                bestIdx = i;
            }
        }

        return bestIdx;
    }

}
