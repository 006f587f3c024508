/*
 * Turns a list of OHLC bars into sub-chart geometry: volume bars with moving-average lines, MACD
 * histogram and lines, KDJ lines and RSI lines, each with a y-range and optional reference lines.
 * MapDailyViewport and MapMinuteSession check the input, work out the visible window or filter the
 * session rows, and compute a bar width. They then pack everything into a context and call the
 * mapping delegate that the registry holds for the indicator kind. In the daily mappers each bar
 * sits at the centre of a fixed-width slot. In the minute-session mappers each bar's x comes from
 * IndexMarketChartMapper.TryResolveMinuteX, and bars with no resolvable x are left out. Every
 * value is turned into a y position by ValueToY, which puts the range maximum at the top.
 */
using System.Globalization;

namespace Mivarel.Presentation;

public static class IndexMarketSubChartMapper
{
    /// <summary>
    /// Plots a window of daily bars. A chart narrower or shorter than 4 units, an empty bar list or
    /// a non-positive viewCount yields the empty plot rather than degenerate geometry.
    /// </summary>
    public static IndexMarketSubChartPlot MapDailyViewport(
        IReadOnlyList<IndexMarketOhlcBar> allBars,
        int viewStart,
        int viewCount,
        double width,
        double height,
        double slotWidth,
        IndexMarketSubIndicatorKind kind,
        IndexMarketSubIndicatorCaches? caches = null,
        IndexMarketSubIndicatorParams? subParams = null)
    {
        var sub = subParams ?? IndexMarketSubIndicatorParams.Default;
        if (allBars.Count == 0 || viewCount <= 0 || width < 4d || height < 4d)
            return IndexMarketSubChartPlot.Empty;

        var start = IndexMarketDailyViewport.ClampStart(viewStart, allBars.Count, viewCount);
        // The window may be shorter than requested near the end of the data. For example, with 100
        // bars and a clamped start of 90, a viewCount of 30 gives a count of 10.
        var count = Math.Min(viewCount, allBars.Count - start);
        if (count <= 0)
            return IndexMarketSubChartPlot.Empty;

        // A slot width at or below 1e-6 counts as absent, and the width is split evenly across the
        // window instead. For example, a width of 600 with a count of 30 gives slots of 20.
        var slot = slotWidth > 1e-6 ? slotWidth : width / count;
        var barWidth = IndexMarketVolumeBarStyle.ResolveBarWidth(slot);
        var ctx = new IndexMarketSubDailyContext(allBars, start, count, width, height, slot, barWidth, sub, caches);
        // A registry entry whose MapDaily delegate is null produces the empty plot instead of
        // throwing.
        return IndexMarketSubIndicatorRegistry.Get(kind).MapDaily?.Invoke(ctx)
               ?? IndexMarketSubChartPlot.Empty;
    }
    /// <summary>
    /// Plots one intraday session, where bars[i] belongs to minuteKeys[i] and, when given,
    /// tradeDates[i].
    /// </summary>
    public static IndexMarketSubChartPlot MapMinuteSession(
        IReadOnlyList<IndexMarketOhlcBar> bars,
        IReadOnlyList<int> minuteKeys,
        double width,
        double height,
        IndexMarketSubIndicatorKind kind,
        IndexMarketSubIndicatorCaches? caches = null,
        IndexMarketSubIndicatorParams? subParams = null,
        string? timeline = null,
        string? tradeDate = null,
        DateTime? now = null,
        IReadOnlyList<string?>? tradeDates = null)
    {
        var sub = subParams ?? IndexMarketSubIndicatorParams.Default;
        // Only indices present in both lists are used, so the shorter list decides how many bars
        // can be plotted.
        var count = Math.Min(bars.Count, minuteKeys.Count);
        if (count <= 0 || width < 4d || height < 4d)
            return IndexMarketSubChartPlot.Empty;

        (bars, minuteKeys, tradeDates) = FilterMinuteSessionSeries(
            bars, minuteKeys, tradeDates, timeline, tradeDate, now, count);

        // Filtering can drop rows or return freshly built lists, so the count is taken again
        // before anything is laid out.
        count = Math.Min(bars.Count, minuteKeys.Count);
        if (count <= 0)
            return IndexMarketSubChartPlot.Empty;

        var sessionCtx = new MinuteSessionPlotContext(
            minuteKeys,
            width,
            timeline,
            tradeDate,
            now,
            tradeDates);
        // On a continuous timeline the width is shared among the bars actually present. Otherwise
        // it is divided by the fixed session slot count, so bars keep the same width however much
        // of the session has traded.
        var barWidth = IndexMarketVolumeBarStyle.ResolveBarWidth(
            IndexMarketSessionTimeline.IsContinuousTimeline(timeline)
                ? width / Math.Max(1, count)
                : width / IndexMarketChartMapper.SessionSlotCount);
        var ctx = new IndexMarketSubMinuteContext(bars, sessionCtx, count, height, barWidth, sub, caches);
        return IndexMarketSubIndicatorRegistry.Get(kind).MapMinute?.Invoke(ctx)
               ?? IndexMarketSubChartPlot.Empty;
    }

    /// <summary>
    /// Forwards the context and the bar's index to the shared minute x resolver. A false result
    /// means the bar has no position on this timeline, and every caller skips that bar.
    /// </summary>
    private static bool TrySessionX(
        MinuteSessionPlotContext ctx,
        int barIndex,
        int minuteKey,
        out double x)
    {
        return IndexMarketChartMapper.TryResolveMinuteX(
            minuteKey,
            ctx.Width,
            out x,
            ctx.Timeline,
            ctx.TradeDate,
            ctx.Now,
            ctx.MinuteKeys,
            ctx.TradeDates,
            barIndex);
    }

    /// <summary>
    /// Only continuous timelines are filtered; any other timeline gets its inputs back untouched.
    /// On a continuous timeline the first count rows are each given a full date-time from their
    /// trade date and minute key. Rows that cannot be composed, or that fall after the reference
    /// time, are dropped, and the survivors are returned in chronological order.
    /// </summary>
    private static (
        IReadOnlyList<IndexMarketOhlcBar> Bars,
        IReadOnlyList<int> MinuteKeys,
        IReadOnlyList<string?>? TradeDates) FilterMinuteSessionSeries(
        IReadOnlyList<IndexMarketOhlcBar> bars,
        IReadOnlyList<int> minuteKeys,
        IReadOnlyList<string?>? tradeDates,
        string? timeline,
        string? tradeDate,
        DateTime? now,
        int count)
    {
        if (!IndexMarketSessionTimeline.IsContinuousTimeline(timeline))
            return (bars, minuteKeys, tradeDates);
        // With no time supplied, the local clock sets the cut-off for rows that lie in the future.
        var reference = now ?? DateTime.Now;

        var rows = new List<(IndexMarketOhlcBar Bar, int MinuteKey, string TradeDate, DateTime SortKey)>(count);
        for (var i = 0; i < count; i++)
        {
            // Each row's trade date comes from the per-bar list when it has one, falling back to
            // the single session trade date.
            var barDate = IndexMarketSessionTimeline.ResolveBarTradeDate(tradeDates, i, tradeDate);
            if (!IndexMarketSessionTimeline.TryComposeSessionDateTime(
                    barDate,
                    minuteKeys[i],
                    timeline,
                    reference,
                    out var sortKey))
                continue;
            if (sortKey > reference)
                continue;
            rows.Add((bars[i], minuteKeys[i], barDate, sortKey));
        }

        // The rows are sorted by their composed date-time, so bars from several trade dates line
        // up in time order. Rows with equal timestamps have no guaranteed relative order, because
        // List.Sort is not stable.
        rows.Sort((a, b) => a.SortKey.CompareTo(b.SortKey));

        var outBars = new List<IndexMarketOhlcBar>(rows.Count);
        var outKeys = new List<int>(rows.Count);
        // The output date list exists only when per-bar dates were supplied. It holds the resolved
        // dates, which may be the session fallback.
        var outDates = tradeDates is { Count: > 0 } ? new List<string?>(rows.Count) : null;
        foreach (var row in rows)
        {
            outBars.Add(row.Bar);
            outKeys.Add(row.MinuteKey);
            outDates?.Add(row.TradeDate);
        }

        return (outBars, outKeys, outDates);
    }

    /// <summary>
    /// Builds minute volume (or amount, when useAmount is set) bars and their enabled moving
    /// averages. The result has no reference lines and no legend, and its y-range runs from 0 to
    /// the largest bar or MA value.
    /// </summary>
    public static IndexMarketSubChartPlot MapMinuteSessionVolume(
        IReadOnlyList<IndexMarketOhlcBar> bars,
        MinuteSessionPlotContext ctx,
        int count,
        double height,
        double barWidth,
        bool useAmount,
        IndexMarketSubIndicatorParams subParams)
    {
        var values = new double[count];
        for (var i = 0; i < count; i++)
            values[i] = useAmount ? bars[i].Amount : bars[i].Volume;

        // When no positive scale can be found, for example because every value is zero, there is
        // nothing to draw and the empty plot is returned.
        var maxVolume = IndexMarketVolumeScale.ResolveMax(values);
        if (maxVolume <= 0d)
            return IndexMarketSubChartPlot.Empty;
        var mainVolumeMax = maxVolume;

        // The MAs are computed over every bar passed in, not only the first count. Values are
        // first capped against the bar scale, so that a single spike does not flatten the
        // averages.
        var rawValues = useAmount
            ? bars.Select(static item => item.Amount).ToArray()
            : bars.Select(static item => item.Volume).ToArray();
        var plottedValues = IndexMarketVolumeScale.CapValuesForMa(rawValues, mainVolumeMax);
        var slots = subParams.VolumeMaSlots;
        var maSeriesData = new List<(IndexMarketVolumeMaSlot Slot, int SlotIndex, double[] Series)>();
        for (var s = 0; s < slots.Length; s++)
        {
            var slot = slots[s];
            // Disabled slots and periods below 2 are skipped, and a skipped slot adds no series.
            if (!slot.Enabled || slot.Period < 2)
                continue;
            var smoothed = IndexMarketCandleMapper.ComputeVolumeSma(plottedValues, slot.Period);
            for (var i = 0; i < smoothed.Length; i++)
            {
                // The scale is raised to the highest finite MA value, so that MA lines never run
                // above the plot.
                if (double.IsFinite(smoothed[i]) && smoothed[i] > maxVolume)
                    maxVolume = smoothed[i];
            }

            maSeriesData.Add((slot, s, smoothed));
        }

        var plotHeight = IndexMarketVolumeBarStyle.ResolvePlotHeight(height);
        var barFills = new List<IndexMarketSubBarGeom>(count);
        for (var i = 0; i < count; i++)
        {
            if (!TrySessionX(ctx, i, ctx.MinuteKeys[i], out var centerX))
                continue;
            var volume = values[i];
            // Bar height is in proportion to the scale and never taller than the plot. For
            // example, with a plot height of 80, a volume of 50 and a maximum of 200, the bar is
            // 20 high.
            var barHeight = Math.Min(plotHeight, volume / maxVolume * plotHeight);
            var previous = i > 0 ? bars[i - 1] : null;
            var isUp = IndexMarketVolumeBarStyle.ResolveIsUp(bars[i], previous);
            // The bar top is measured from the bottom edge less a 4-unit margin, so that bars
            // stand on a common baseline.
            barFills.Add(new IndexMarketSubBarGeom(
                centerX,
                height - 4d - barHeight,
                barHeight,
                barWidth,
                isUp));
        }

        var series = new List<IndexMarketSubLineSeries>();
        foreach (var (slot, slotIndex, maSeries) in maSeriesData)
        {
            // Names come from the slot's position, not from how many lines are drawn. Enabling
            // only slots 0 and 2 yields MA1 and MA3. An opacity outside (0, 1] is drawn at 1, and
            // the line style is forced into the range 0–2.
            series.Add(new IndexMarketSubLineSeries(
                $"MA{slotIndex + 1}",
                MapMinuteSessionLinePoints(maSeries, ctx, count, height, 0d, maxVolume, false),
                slot.ColorIndex,
                slot.LineWidth,
                slot.Opacity is > 0d and <= 1d ? slot.Opacity : 1d,
                Math.Clamp(slot.LineStyle, 0, 2)));
        }

        return new IndexMarketSubChartPlot(
            barFills,
            series,
            Array.Empty<double>(),
            0d,
            maxVolume,
            string.Empty);
    }

    /// <summary>
    /// Minute MACD is computed over all bars unless a cached series is given, and a cached series
    /// is used as it is. The y-range is shared by DIF, DEA and the histogram, and the zero line is
    /// drawn as a reference.
    /// </summary>
    public static IndexMarketSubChartPlot MapMinuteSessionMacd(
        IReadOnlyList<IndexMarketOhlcBar> bars,
        MinuteSessionPlotContext ctx,
        int count,
        double height,
        IndexMarketIndicatorEngine.MacdSeries? cached,
        IndexMarketSubIndicatorParams subParams)
    {
        var closes = bars.Select(static bar => bar.Close).ToArray();
        var macd = cached ?? IndexMarketIndicatorEngine.ComputeMacd(
            closes,
            subParams.MacdFast,
            subParams.MacdSlow,
            subParams.MacdSignal);
        var dif = macd.Dif;
        var dea = macd.Dea;
        var histogram = macd.Histogram;
        var (minValue, maxValue) = ResolveSignedRange(dif, dea, histogram);
        // A flat series would give a zero span, so the range is widened to one unit above the
        // minimum.
        if (Math.Abs(maxValue - minValue) < 1e-9)
            maxValue = minValue + 1d;

        var bars2 = new List<IndexMarketSubBarGeom>(count);
        // Histogram bars take 35% of a slot's width and are at least 1 unit wide. The slot count
        // never drops below the fixed session slot count, so an early session keeps narrow bars.
        var barWidth = Math.Max(1d, ctx.Width / Math.Max(IndexMarketChartMapper.SessionSlotCount, count) * 0.35);
        var zeroY = ValueToY(0d, minValue, maxValue, height);
        for (var i = 0; i < count; i++)
        {
            // NaN histogram entries, such as those from indicator warm-up, draw no bar.
            if (double.IsNaN(histogram[i]))
                continue;
            if (!TrySessionX(ctx, i, ctx.MinuteKeys[i], out var centerX))
                continue;
            var y = ValueToY(histogram[i], minValue, maxValue, height);
            // Each bar spans from its value to the zero line, whichever side it lies on. A bar is
            // at least 1 unit tall, so values near zero stay visible, and non-negative values
            // count as up.
            var barTop = Math.Min(y, zeroY);
            var barHeight = Math.Max(1d, Math.Abs(y - zeroY));
            bars2.Add(new IndexMarketSubBarGeom(
                centerX,
                barTop,
                barHeight,
                barWidth,
                histogram[i] >= 0));
        }

        var series = new List<IndexMarketSubLineSeries>
        {
            new("DIF", MapMinuteSessionLinePoints(dif, ctx, count, height, minValue, maxValue, false),
                1, 1d, 1d, 0),
            new("DEA", MapMinuteSessionLinePoints(dea, ctx, count, height, minValue, maxValue, false),
                2, 1d, 1d, 0)
        };

        return new IndexMarketSubChartPlot(
            bars2,
            series,
            [0d],
            minValue,
            maxValue,
            string.Empty);
    }

    /// <summary>
    /// Minute KDJ is drawn on a fixed 0–100 scale with reference lines at 20 and 80. Values are
    /// clamped for drawing, so a J line beyond the range follows the top or bottom edge.
    /// </summary>
    public static IndexMarketSubChartPlot MapMinuteSessionKdj(
        IReadOnlyList<IndexMarketOhlcBar> bars,
        MinuteSessionPlotContext ctx,
        int count,
        double height,
        IndexMarketIndicatorEngine.KdjSeries? cached,
        IndexMarketSubIndicatorParams subParams)
    {
        var kdj = cached ?? IndexMarketIndicatorEngine.ComputeKdj(
            bars,
            subParams.KdjPeriod,
            subParams.KdjKSmooth,
            subParams.KdjDSmooth);
        const double min = 0d;
        const double max = 100d;
        var series = new List<IndexMarketSubLineSeries>
        {
            new("K", MapMinuteSessionLinePoints(kdj.K, ctx, count, height, min, max, true),
                0, 1d, 1d, 0),
            new("D", MapMinuteSessionLinePoints(kdj.D, ctx, count, height, min, max, true),
                1, 1d, 1d, 0),
            new("J", MapMinuteSessionLinePoints(kdj.J, ctx, count, height, min, max, true),
                2, 1d, 1d, 0)
        };

        return new IndexMarketSubChartPlot(
            Array.Empty<IndexMarketSubBarGeom>(),
            series,
            [20d, 80d],
            min,
            max,
            string.Empty);
    }

    /// <summary>
    /// Minute RSI uses the same fixed 0–100 scale, clamping and 20/80 reference lines as KDJ, and
    /// is drawn in color index 3.
    /// </summary>
    public static IndexMarketSubChartPlot MapMinuteSessionRsi(
        IReadOnlyList<IndexMarketOhlcBar> bars,
        MinuteSessionPlotContext ctx,
        int count,
        double height,
        double[]? cached,
        IndexMarketSubIndicatorParams subParams)
    {
        var closes = bars.Select(static bar => bar.Close).ToArray();
        var rsi = cached ?? IndexMarketIndicatorEngine.ComputeRsi(closes, subParams.RsiPeriod);
        const double min = 0d;
        const double max = 100d;
        var series = new List<IndexMarketSubLineSeries>
        {
            new("RSI", MapMinuteSessionLinePoints(rsi, ctx, count, height, min, max, true),
                3, 1d, 1d, 0)
        };

        return new IndexMarketSubChartPlot(
            Array.Empty<IndexMarketSubBarGeom>(),
            series,
            [20d, 80d],
            min,
            max,
            string.Empty);
    }

    /// <summary>
    /// Plots the first count values at their minute x positions. Indices past the end of values,
    /// values that are NaN or infinite, and bars with no resolvable x are left out of the list.
    /// When clampY is set, values outside [min, max] are drawn at the nearest bound.
    /// </summary>
    public static IReadOnlyList<IndexMarketChartPoint> MapMinuteSessionLinePoints(
        IReadOnlyList<double> values,
        MinuteSessionPlotContext ctx,
        int count,
        double height,
        double min,
        double max,
        bool clampY)
    {
        var points = new List<IndexMarketChartPoint>(count);
        for (var i = 0; i < count; i++)
        {
            if (i >= values.Count || double.IsNaN(values[i]) || !double.IsFinite(values[i]))
                continue;
            if (!TrySessionX(ctx, i, ctx.MinuteKeys[i], out var centerX))
                continue;
            var drawValue = clampY ? Math.Clamp(values[i], min, max) : values[i];
            var y = ValueToY(drawValue, min, max, height);
            points.Add(new IndexMarketChartPoint(centerX, y));
        }

        return points;
    }

    /// <summary>
    /// Daily version of the volume plot. Bars come from the visible window, but the MAs are
    /// computed over the whole history and then sliced. The first visible bars therefore already
    /// have averages warmed up by earlier data.
    /// </summary>
    public static IndexMarketSubChartPlot MapVolumeBars(
        IReadOnlyList<IndexMarketOhlcBar> allBars,
        int start,
        int count,
        double width,
        double height,
        double slot,
        double barWidth,
        bool useAmount,
        IndexMarketSubIndicatorParams subParams,
        IndexMarketSeriesCache? seriesCache = null)
    {
        var values = new double[count];
        for (var i = 0; i < count; i++)
            values[i] = useAmount ? allBars[start + i].Amount : allBars[start + i].Volume;

        var maxVolume = IndexMarketVolumeScale.ResolveMax(values);
        if (maxVolume <= 0d)
            return IndexMarketSubChartPlot.Empty;

        var rawValues = useAmount
            ? allBars.Select(static item => item.Amount).ToArray()
            : allBars.Select(static item => item.Volume).ToArray();
        var plottedValues = IndexMarketVolumeScale.CapValuesForMa(rawValues, maxVolume);
        var slots = subParams.VolumeMaSlots;
        var maSeriesData = new List<(IndexMarketVolumeMaSlot Slot, int SlotIndex, double[] Series)>();
        // The bars are scaled against this separate maximum, which the MAs can raise above
        // maxVolume. The MA input itself stays capped at the bar-only maximum.
        var maxWithMa = maxVolume;
        for (var s = 0; s < slots.Length; s++)
        {
            var maSlot = slots[s];
            if (!maSlot.Enabled || maSlot.Period < 2)
                continue;
            var allSeries = IndexMarketCandleMapper.ComputeVolumeSma(plottedValues, maSlot.Period);
            var slicedSeries = IndexMarketIndicatorEngine.SliceSeries(allSeries, start, count);
            for (var i = 0; i < slicedSeries.Length; i++)
            {
                if (double.IsFinite(slicedSeries[i]) && slicedSeries[i] > maxWithMa)
                    maxWithMa = slicedSeries[i];
            }

            maSeriesData.Add((maSlot, s, slicedSeries));
        }

        var plotHeight = IndexMarketVolumeBarStyle.ResolvePlotHeight(height);
        var barFills = new List<IndexMarketSubBarGeom>(count);
        for (var i = 0; i < count; i++)
        {
            var bar = allBars[start + i];
            var volume = values[i];
            var barHeight = Math.Min(plotHeight, volume / maxWithMa * plotHeight);
            // Bars are centred in their slots. For example, with a slot of 10 the bar at i = 3
            // sits at x = 35.
            var centerX = slot * i + slot * 0.5;
            // The first visible bar is compared with no previous bar, even when earlier history
            // exists.
            var previous = i > 0 ? allBars[start + i - 1] : null;
            var isUp = IndexMarketVolumeBarStyle.ResolveIsUp(bar, previous);
            barFills.Add(new IndexMarketSubBarGeom(
                centerX,
                height - 4d - barHeight,
                barHeight,
                barWidth,
                isUp));
        }

        var series = new List<IndexMarketSubLineSeries>();
        foreach (var (maSlot, slotIndex, maSeries) in maSeriesData)
        {
            series.Add(new IndexMarketSubLineSeries(
                $"MA{slotIndex + 1}",
                MapLinePoints(maSeries, slot, height, 0d, maxWithMa),
                maSlot.ColorIndex,
                maSlot.LineWidth,
                maSlot.Opacity is > 0d and <= 1d ? maSlot.Opacity : 1d,
                Math.Clamp(maSlot.LineStyle, 0, 2)));
        }

        // The legend shows the total for the visible window, and for volume it also lists the
        // configured MA periods.
        var sum = values.Sum();
        var maPeriods = string.Join(",", subParams.VolumeMaPeriods);
        var legend = useAmount
            ? IndexMarketVolumeLegendCopyPresenter.FormatAmountLegend(IndexMarketCrosshairPresenter.FormatAmount(sum))
            : IndexMarketVolumeLegendCopyPresenter.FormatVolumeLegend(
                maPeriods,
                IndexMarketCrosshairPresenter.FormatVolume(sum));
        return new IndexMarketSubChartPlot(
            barFills,
            series,
            Array.Empty<double>(),
            0d,
            maxWithMa,
            legend);
    }

    /// <summary>
    /// Daily MACD is computed over the whole history so that window edges keep their warm-up. DIF,
    /// DEA and the histogram are then sliced to the window before the range is found. The legend
    /// reports the last visible bar's values.
    /// </summary>
    public static IndexMarketSubChartPlot MapMacd(
        IReadOnlyList<IndexMarketOhlcBar> allBars,
        int start,
        int count,
        double width,
        double height,
        double slot,
        IndexMarketIndicatorEngine.MacdSeries? cached,
        IndexMarketSubIndicatorParams subParams)
    {
        var closes = allBars.Select(static bar => bar.Close).ToArray();
        var macd = cached ?? IndexMarketIndicatorEngine.ComputeMacd(
            closes,
            subParams.MacdFast,
            subParams.MacdSlow,
            subParams.MacdSignal);
        var dif = IndexMarketIndicatorEngine.SliceSeries(macd.Dif, start, count);
        var dea = IndexMarketIndicatorEngine.SliceSeries(macd.Dea, start, count);
        var histogram = IndexMarketIndicatorEngine.SliceSeries(macd.Histogram, start, count);
        var (min, max) = ResolveSignedRange(dif, dea, histogram);
        if (Math.Abs(max - min) < 1e-9)
            max = min + 1d;

        var bars = new List<IndexMarketSubBarGeom>(count);
        // Histogram bars take 35% of the slot and are at least 1 wide. For example, a slot of 10
        // gives bars 3.5 wide.
        var barWidth = Math.Max(1d, slot * 0.35);
        var zeroY = ValueToY(0d, min, max, height);
        for (var i = 0; i < count; i++)
        {
            var value = histogram[i];
            if (double.IsNaN(value))
                continue;
            var centerX = slot * i + slot * 0.5;
            var y = ValueToY(value, min, max, height);
            var barTop = Math.Min(y, zeroY);
            var barHeight = Math.Max(1d, Math.Abs(y - zeroY));
            bars.Add(new IndexMarketSubBarGeom(
                centerX,
                barTop,
                barHeight,
                barWidth,
                value >= 0));
        }

        var series = new List<IndexMarketSubLineSeries>
        {
            new("DIF", MapLinePoints(dif, slot, height, min, max), 1, 1d, 1d, 0),
            new("DEA", MapLinePoints(dea, slot, height, min, max), 2, 1d, 1d, 0)
        };
        // For an empty window this index is -1, and the formatters then print "---".
        var last = count - 1;
        var legend = $"MACD(12,26,9)  DIF:{FormatSigned(dif, last)}  DEA:{FormatSigned(dea, last)}  MACD:{FormatSigned(histogram, last)}";
        return new IndexMarketSubChartPlot(bars, series, [0d], min, max, legend);
    }

    /// <summary>
    /// Daily KDJ is computed over all bars and sliced to the window. It is drawn on a clamped 0–100
    /// scale with 20/80 reference lines, and the legend shows the last visible values.
    /// </summary>
    public static IndexMarketSubChartPlot MapKdj(
        IReadOnlyList<IndexMarketOhlcBar> allBars,
        int start,
        int count,
        double width,
        double height,
        double slot,
        IndexMarketIndicatorEngine.KdjSeries? cached,
        IndexMarketSubIndicatorParams subParams)
    {
        var kdj = cached ?? IndexMarketIndicatorEngine.ComputeKdj(
            allBars,
            subParams.KdjPeriod,
            subParams.KdjKSmooth,
            subParams.KdjDSmooth);
        var k = IndexMarketIndicatorEngine.SliceSeries(kdj.K, start, count);
        var d = IndexMarketIndicatorEngine.SliceSeries(kdj.D, start, count);
        var j = IndexMarketIndicatorEngine.SliceSeries(kdj.J, start, count);
        const double min = 0d, max = 100d;
        var series = new List<IndexMarketSubLineSeries>
        {
            new("K", MapLinePoints(k, slot, height, min, max, true), 0, 1d, 1d, 0),
            new("D", MapLinePoints(d, slot, height, min, max, true), 1, 1d, 1d, 0),
            new("J", MapLinePoints(j, slot, height, min, max, true), 2, 1d, 1d, 0)
        };
        var last = count - 1;
        var legend = $"KDJ(9,3,3)  K:{FormatValue(k, last)}  D:{FormatValue(d, last)}  J:{FormatValue(j, last)}";
        return new IndexMarketSubChartPlot(
            Array.Empty<IndexMarketSubBarGeom>(),
            series,
            [20d, 80d],
            min,
            max,
            legend);
    }

    /// <summary>
    /// Daily RSI is computed over all closes unless cached and then sliced to the window. It is
    /// plotted on 0–100 with 20/80 reference lines.
    /// </summary>
    public static IndexMarketSubChartPlot MapRsi(
        IReadOnlyList<IndexMarketOhlcBar> allBars,
        int start,
        int count,
        double width,
        double height,
        double slot,
        double[]? cached,
        IndexMarketSubIndicatorParams subParams)
    {
        var closes = allBars.Select(static bar => bar.Close).ToArray();
        var allRsi = cached ?? IndexMarketIndicatorEngine.ComputeRsi(closes, subParams.RsiPeriod);
        var rsi = IndexMarketIndicatorEngine.SliceSeries(allRsi, start, count);
        const double min = 0d, max = 100d;
        var series = new List<IndexMarketSubLineSeries>
        {
            new("RSI", MapLinePoints(rsi, slot, height, min, max), 3, 1d, 1d, 0)
        };
        var last = count - 1;
        var legend = $"RSI(14)  RSI:{FormatValue(rsi, last)}";
        return new IndexMarketSubChartPlot(
            Array.Empty<IndexMarketSubBarGeom>(),
            series,
            [20d, 80d],
            min,
            max,
            legend);
    }

    /// <summary>
    /// Places value i at the centre of slot i. NaN and infinite values are left out, so the list
    /// can be shorter than the input.
    /// </summary>
    private static IReadOnlyList<IndexMarketChartPoint> MapLinePoints(
        IReadOnlyList<double> values,
        double slot,
        double height,
        double min,
        double max,
        bool clampValue = false)
    {
        var points = new List<IndexMarketChartPoint>(values.Count);
        for (var i = 0; i < values.Count; i++)
        {
            if (double.IsNaN(values[i]) || !double.IsFinite(values[i]))
                continue;
            var drawValue = clampValue ? Math.Clamp(values[i], min, max) : values[i];
            var centerX = slot * i + slot * 0.5;
            var y = ValueToY(drawValue, min, max, height);
            points.Add(new IndexMarketChartPoint(centerX, y));
        }

        return points;
    }

    /// <summary>
    /// Maps min to the bottom edge and max to the top. For example, with a range of 0–100 and a
    /// height of 200, a value of 80 gives 200 − 0.8 × 200 = 40. The span floor of 1e-9 prevents
    /// division by zero.
    /// </summary>
    private static double ValueToY(double value, double min, double max, double height)
    {
        var span = Math.Max(1e-9, max - min);
        return height - (value - min) / span * height;
    }

    /// <summary>
    /// Finds the combined range of all finite values across the given series and pads both ends by
    /// 8% of the span, but by no less than 0.01. For example, values from -2 to 3 have a span of 5
    /// and a pad of 0.4, giving (-2.4, 3.4). With no finite values the range is (-1, 1).
    /// </summary>
    private static (double Min, double Max) ResolveSignedRange(params double[][] series)
    {
        var min = 0d;
        var max = 0d;
        var hasValue = false;
        foreach (var values in series)
        {
            foreach (var value in values)
            {
                if (double.IsNaN(value) || !double.IsFinite(value))
                    continue;
                if (!hasValue)
                {
                    min = value;
                    max = value;
                    hasValue = true;
                    continue;
                }

                min = Math.Min(min, value);
                max = Math.Max(max, value);
            }
        }

        if (!hasValue)
            return (-1d, 1d);

        var pad = Math.Max(Math.Abs(max - min) * 0.08, 0.01);
        return (min - pad, max + pad);
    }

    /// <summary>
    /// Returns "---" for an index outside the list or a NaN value. Otherwise it formats with two
    /// decimals and an explicit sign, so 1.234 gives "+1.23", -0.5 gives "-0.50" and zero gives
    /// "0.00". Invariant culture keeps the decimal point fixed.
    /// </summary>
    private static string FormatSigned(IReadOnlyList<double> values, int index)
    {
        if (index < 0 || index >= values.Count || double.IsNaN(values[index]))
            return "---";
        return values[index].ToString("+0.00;-0.00;0.00", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Follows the same "---" rule as FormatSigned, but without a sign. For example, 56.789 gives
    /// "56.79".
    /// </summary>
    private static string FormatValue(IReadOnlyList<double> values, int index)
    {
        if (index < 0 || index >= values.Count || double.IsNaN(values[index]))
            return "---";
        return values[index].ToString("0.00", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Bundles the inputs the minute x resolver needs, so that each minute mapper can pass a single
    /// value to TrySessionX. MinuteKeys[i] and TradeDates[i] describe the same bar as index i of
    /// the bar list.
    /// </summary>
    public readonly record struct MinuteSessionPlotContext(
        IReadOnlyList<int> MinuteKeys,
        double Width,
        string? Timeline,
        string? TradeDate,
        DateTime? Now,
        IReadOnlyList<string?>? TradeDates);
}
