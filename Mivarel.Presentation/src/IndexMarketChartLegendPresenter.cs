/*
 * Builds the legend text for the chart: moving-average values on the main chart, Bollinger band
 * values, and per-kind values for the lower panels, each read at a single bar index. Every builder
 * takes the full bar list and an index. It then uses series the caller passes in or a series
 * cache, or recomputes the series from bar closes through the indicator engine. Values that are
 * absent either print as "---" through Format or are dropped. The volume and KDJ builders return
 * coloured segments, and their single-line variants join the segment texts with two spaces.
 */
using Mivarel.Application.Ui;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Mivarel.Presentation;

/// <summary>
/// 主图 MA、布林带与副图指标图例数值文案（与图表面板解耦）。
/// </summary>
public static class IndexMarketChartLegendPresenter
{
    /// <summary>
    /// 主图 SMA/EMA 图例：`SMA10:123.45  SMA20:123.45`（仅当前可见区间内显示，按 bar 索引对齐）。
    /// </summary>
    public static string BuildMainMaLegend(
        IReadOnlyList<IndexMarketOhlcBar> allBars,
        int viewStart,
        int viewCount,
        int hoverIndex,
        IReadOnlyList<int> enabledPeriods,
        bool useEma = false,
        IndexMarketSeriesCache? seriesCache = null)
    {
        // With no bars or no enabled periods the legend is empty, rather than a label with no
        // values.
        if (allBars.Count == 0 || enabledPeriods.Count == 0)
        {
            return string.Empty;
        }

        // The start is clamped first and the count is then trimmed to the bars that remain. For
        // example, 120 bars, a clamped start of 100 and a viewCount of 50 give a visibleCount of
        // 20.
        var clampedViewStart = IndexMarketDailyViewport.ClampStart(viewStart, allBars.Count, viewCount);
        var visibleCount = System.Math.Min(viewCount, allBars.Count - clampedViewStart);
        if (visibleCount <= 0)
        {
            return string.Empty;
        }

        // hoverIndex counts from the first visible bar. With start 100 and visibleCount 20, a
        // hover of 3 reads bar 103. A hover of -1, or of 20 or more, falls back to the last
        // visible bar, 119.
        var displayIndex = hoverIndex >= 0 && hoverIndex < visibleCount
            ? clampedViewStart + hoverIndex
            : clampedViewStart + visibleCount - 1;

        // Closes are only built when there is no cache. With a cache this array stays empty and is
        // never read, because every average then comes from the cache.
        double[] closes = seriesCache == null
            ? allBars.Select(bar => bar.Close).ToArray()
            : System.Array.Empty<double>();
        var parts = new List<string>(enabledPeriods.Count);
        var label = useEma ? "EMA" : "SMA";
        // Periods are sorted ascending, so the legend order does not depend on the order in which
        // they were enabled. A duplicate period prints twice.
        foreach (var period in enabledPeriods.OrderBy(item => item))
        {
            var ma = seriesCache != null
                ? (useEma ? seriesCache.PriceEma(period) : seriesCache.PriceSma(period))
                : (useEma
                    ? IndexMarketIndicatorEngine.ComputeEma(closes, period)
                    : IndexMarketCandleMapper.ComputeSma(closes, period));
            // If the index is past the end of the series or the value is NaN, that period is
            // dropped silently instead of printing a placeholder.
            if (displayIndex >= ma.Length ||
                double.IsNaN(ma[displayIndex]))
            {
                continue;
            }

            parts.Add($"{label}{period}:{ma[displayIndex]:0.00}");
        }

        return string.Join("  ", parts);
    }

    /// <summary>
    /// 布林带图例（周期 20，倍数 2）。
    /// </summary>
    public static string BuildBollLegend(
        IReadOnlyList<IndexMarketOhlcBar> allBars,
        int absoluteIndex,
        IndexMarketIndicatorEngine.BollSeries? boll = null)
    {
        if (allBars.Count == 0 || absoluteIndex < 0 || absoluteIndex >= allBars.Count)
        {
            return string.Empty;
        }

        var closes = allBars.Select(bar => bar.Close).ToArray();
        // A supplied series is used as it is. The header always reads BOLL(20,2), so the caller
        // must have computed it with those parameters.
        var series = boll ?? IndexMarketIndicatorEngine.ComputeBoll(closes, 20, 2d);
        // Only the length of Upper is checked. Mid and Lower go through Format, which prints "---"
        // if they are shorter or hold NaN.
        if (absoluteIndex >= series.Upper.Length)
        {
            return string.Empty;
        }

        return $"BOLL(20,2)  U:{Format(series.Upper, absoluteIndex)}  M:{Format(series.Mid, absoluteIndex)}  L:{Format(series.Lower, absoluteIndex)}";
    }

    /// <summary>
    /// 按底部副图类型生成单行图例（按 bar 绝对索引取值）。
    /// </summary>
    public static string BuildSubLegendAtIndex(
        IndexMarketSubIndicatorKind kind,
        IReadOnlyList<IndexMarketOhlcBar> allBars,
        int absoluteIndex,
        IndexMarketIndicatorEngine.MacdSeries? macd = null,
        IndexMarketIndicatorEngine.KdjSeries? kdj = null,
        double[]? rsi = null,
        IndexMarketSubIndicatorParams? subParams = null,
        IndexMarketSeriesCache? seriesCache = null)
    {
        // The spec is fetched before the bounds check so that its title can still be returned for
        // empty bars or an out-of-range index.
        var spec = IndexMarketSubIndicatorRegistry.Get(kind);
        var p = subParams ?? IndexMarketSubIndicatorParams.Default;
        if (allBars.Count == 0 || absoluteIndex < 0 || absoluteIndex >= allBars.Count)
        {
            return spec.Title;
        }

        // The caller's precomputed MACD, KDJ and RSI series and the series cache are handed to the
        // spec's builder unchanged, so it can reuse them instead of recomputing.
        var ctx = new IndexMarketSubLegendContext(
            allBars, absoluteIndex, p,
            new IndexMarketSubIndicatorCaches { Macd = macd, Kdj = kdj, Rsi = rsi, Series = seriesCache });
        // If a spec has no BuildLegend delegate, the result is an empty string, not the title.
        return spec.BuildLegend?.Invoke(ctx) ?? string.Empty;
    }

    /// <summary>成交量/成交额副图图例（多色段：TITLE + VOL + MA）。</summary>
    public static IReadOnlyList<IndexMarketLegendSegment> BuildVolumeLegendSegments(
        IReadOnlyList<IndexMarketOhlcBar> bars,
        int index,
        bool useAmount,
        IndexMarketSubIndicatorParams? subParams = null,
        IndexMarketSeriesCache? seriesCache = null)
    {
        var p = subParams ?? IndexMarketSubIndicatorParams.Default;
        // For empty bars or a bad index, a single label segment with colour index -1 is returned
        // and no values.
        if (bars.Count == 0 || index < 0 || index >= bars.Count)
        {
            return new[] { new IndexMarketLegendSegment(useAmount ? IndexMarketVolumeLegendCopyPresenter.Amount : IndexMarketVolumeLegendCopyPresenter.Volume, -1) };
        }

        var bar = bars[index];
        var rawSeries = useAmount
            ? bars.Select(item => item.Amount).ToArray()
            : bars.Select(item => item.Volume).ToArray();
        // The averages are taken over the series that CapValuesForMa returns, while the headline
        // text below formats the raw value of the bar.
        var seriesMax = IndexMarketVolumeScale.ResolveMax(rawSeries);
        var series = IndexMarketVolumeScale.CapValuesForMa(rawSeries, seriesMax);
        var currentText = useAmount
            ? IndexMarketCrosshairPresenter.FormatAmount(bar.Amount)
            : IndexMarketCrosshairPresenter.FormatVolume(bar.Volume);
        var maPeriodsText = string.Join(",", p.VolumeMaPeriods);
        var volMaLead = useAmount
            ? IndexMarketVolumeLegendCopyPresenter.Amount
            : IndexMarketVolumeLegendCopyPresenter.FormatVolumeWithMa(maPeriodsText);
        // The first segment is always the title with the current value, at colour index -2.
        var result = new List<IndexMarketLegendSegment>
        {
            new(IndexMarketVolumeLegendCopyPresenter.FormatTitleTotal(volMaLead, currentText), -2),
        };
        var slots = p.VolumeMaSlots;
        for (var MA = 0; MA < slots.Length; MA++)
        {
            var slot = slots[MA];
            // Slots that are disabled, or whose period is below VolPeriodMin (2), are skipped.
            if (!slot.Enabled || slot.Period < IndexMarketIndicatorParamClampPresenter.VolPeriodMin)
            {
                continue;
            }

            var sma = IndexMarketCandleMapper.ComputeVolumeSma(series, slot.Period);
            // Averages that are not finite, such as NaN before the period fills, are skipped.
            if (index < 0 || index >= sma.Length || !double.IsFinite(sma[index]))
            {
                continue;
            }

            var maText = useAmount
                ? IndexMarketCrosshairPresenter.FormatAmount(sma[index])
                : IndexMarketCrosshairPresenter.FormatVolume(sma[index]);
            // The label is numbered by slot position, not by period. Slots [5 disabled, 10, 20]
            // give MA2 and MA3, each in its slot's colour.
            result.Add(new IndexMarketLegendSegment($"MA{MA + 1}:{maText}", slot.ColorIndex));
        }

        return result;
    }

    /// <summary>单行拼接（兼容测试与无 WinUI 场景）。</summary>
    public static string BuildVolumeLegend(
        IReadOnlyList<IndexMarketOhlcBar> bars,
        int index,
        bool useAmount,
        IndexMarketSubIndicatorParams subParams,
        IndexMarketSeriesCache? seriesCache = null)
    {
        // Joins the segment texts with two spaces, which gives the same wording as the coloured
        // segments without their colours.
        return string.Join("  ", BuildVolumeLegendSegments(bars, index, useAmount, subParams, seriesCache).Select(s => s.Text));
    }

    /// <summary>MACD 副图图例（快慢线/参数来自副图参数）。</summary>
    public static string BuildMacdLegend(
        IReadOnlyList<IndexMarketOhlcBar> bars,
        int index,
        IndexMarketIndicatorEngine.MacdSeries? cached,
        IndexMarketSubIndicatorParams subParams)
    {
        var closes = bars.Select(bar => bar.Close).ToArray();
        // A cached series is used as it is, while the header prints the values from subParams, so
        // the two must agree.
        var series = cached ?? IndexMarketIndicatorEngine.ComputeMacd(
            closes, subParams.MacdFast, subParams.MacdSlow, subParams.MacdSignal);
        // There is no bounds check here. An index outside the series makes Format print "---" for
        // each value.
        return $"MACD({subParams.MacdFast},{subParams.MacdSlow},{subParams.MacdSignal})  DIF:{Format(series.Dif, index)}  DEA:{Format(series.Dea, index)}  MACD:{Format(series.Histogram, index)}";
    }

    /// <summary>KDJ 副图图例（周期/M1/M2 来自副图参数）。</summary>
    public static string BuildKdjLegend(
        IReadOnlyList<IndexMarketOhlcBar> bars,
        int index,
        IndexMarketIndicatorEngine.KdjSeries? cached,
        IndexMarketSubIndicatorParams subParams)
    {
        return string.Join("  ", BuildKdjLegendSegments(bars, index, cached, subParams).Select(s => s.Text));
    }

    /// <summary>KDJ 多色图例段（K/D/J 各自配色，附朝向 ↑/↓）。</summary>
    public static IReadOnlyList<IndexMarketLegendSegment> BuildKdjLegendSegments(
        IReadOnlyList<IndexMarketOhlcBar> bars,
        int index,
        IndexMarketIndicatorEngine.KdjSeries? cached = null,
        IndexMarketSubIndicatorParams? subParams = null)
    {
        var p = subParams ?? IndexMarketSubIndicatorParams.Default;
        // For empty bars or a bad index, only the parameter header is returned.
        if (bars.Count == 0 || index < 0 || index >= bars.Count)
        {
            return new[]
            {
                new IndexMarketLegendSegment(
                    $"KDJ({p.KdjPeriod},{p.KdjKSmooth},{p.KdjDSmooth})",
                    -1),
            };
        }

        var series = cached ?? IndexMarketIndicatorEngine.ComputeKdj(
            bars, p.KdjPeriod, p.KdjKSmooth, p.KdjDSmooth);
        // Returns the header plus K, D and J segments, with fixed colour indices -10, -11 and -12.
        return new[]
        {
            new IndexMarketLegendSegment(
                $"KDJ({p.KdjPeriod},{p.KdjKSmooth},{p.KdjDSmooth})",
                -1),
            BuildKdjValueSegment("K", series.K, index, -10),
            BuildKdjValueSegment("D", series.D, index, -11),
            BuildKdjValueSegment("J", series.J, index, -12),
        };
    }

    private static IndexMarketLegendSegment BuildKdjValueSegment(
        string label,
        IReadOnlyList<double> values,
        int index,
        int colorIndex)
    {
        var valueText = Format(values, index);
        var direction = ResolveIndicatorDirection(values, index);
        // The arrow follows the sign of direction and is left off when the value is flat. The
        // direction is also stored on the segment.
        var arrow = direction > 0 ? "↑" : direction < 0 ? "↓" : string.Empty;
        return new IndexMarketLegendSegment(label + ":" + valueText + arrow, colorIndex, direction);
    }

    /// <summary>与前一值比较：↑涨、↓跌、空平；用于 KDJ 等图例的色向提示。</summary>
    public static int ResolveIndicatorDirection(IReadOnlyList<double> values, int index)
    {
        // Index 0 has no previous value, so it is reported as flat, as is any index outside the
        // list.
        if (index <= 0 || index >= values.Count)
        {
            return 0;
        }

        var prev = values[index - 1];
        var cur = values[index];
        // A NaN or infinite value on either side counts as flat.
        if (double.IsNaN(prev) || double.IsNaN(cur) || !double.IsFinite(prev) || !double.IsFinite(cur))
        {
            return 0;
        }

        // A change of 0.0005 or less counts as flat. For example, 50.0 to 50.0004 gives 0, and
        // 50.0 to 50.001 gives 1.
        const double epsilon = 0.0005;
        if (cur > prev + epsilon)
        {
            return 1;
        }

        if (cur < prev - epsilon)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>RSI 图例（周期来自副图参数）。</summary>
    public static string BuildRsiLegend(
        IReadOnlyList<IndexMarketOhlcBar> bars,
        int index,
        double[]? cached,
        IndexMarketSubIndicatorParams subParams)
    {
        var closes = bars.Select(bar => bar.Close).ToArray();
        var rsi = cached ?? IndexMarketIndicatorEngine.ComputeRsi(closes, subParams.RsiPeriod);
        return $"RSI({subParams.RsiPeriod})  RSI:{Format(rsi, index)}";
    }

    private static string Format(IReadOnlyList<double> values, int index)
    {
        // A negative index, an index past the end, or a NaN value prints "---".
        if (index < 0 || index >= values.Count || double.IsNaN(values[index]))
        {
            return "---";
        }

        // Uses two decimals in the invariant culture, so 12.3 prints as "12.30" whatever the
        // user's locale.
        return values[index].ToString("0.00", CultureInfo.InvariantCulture);
    }
}
