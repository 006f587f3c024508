/*
 * Holds a fixed, ordered table of sub-chart indicator specs for volume, amount, MACD, KDJ and RSI.
 * Each spec pairs axis, value-format and legend settings with delegates that map daily or
 * minute-session bars to chart geometry and build legend text and crosshair tip rows from one
 * context object. Get looks a spec up by kind and falls back to a volume-like placeholder, and
 * Tabs exposes the kinds in table order. Whenever ctx.Caches supplies a series, a delegate uses it
 * as is; only a null cache makes it recompute from ctx.Bars and ctx.Params.
 */
using System.Collections.Generic;
using System.Linq;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class IndexMarketSubIndicatorRegistry
{
    /// <summary>
    /// Get returns this for any kind missing from AllSpecs. It assigns no mapping, legend or tip
    /// delegates and no Params, and unlike the real Volume entry it turns legend segments off, so
    /// callers should not expect drawing behaviour from it.
    /// </summary>
    private static readonly IndexMarketSubIndicatorSpec Unsupported = new()
    {
        Kind = IndexMarketSubIndicatorKind.Volume,
        Title = IndexMarketVolumeLegendCopyPresenter.Volume,
        AxisMode = IndexMarketSubAxisMode.AutoFromZero,
        ValueFormat = IndexMarketSubValueFormat.Volume,
        LegendTitleThemeKey = "TextCyan",
        LegendUsesSegments = false
    };

    /// <summary>
    /// Order matters: Tabs lists kinds in this order (Volume, Amount, Macd, Kdj, Rsi), and Get
    /// returns the first entry whose Kind matches, so a duplicate kind further down would never be
    /// reached.
    /// </summary>
    private static readonly IndexMarketSubIndicatorSpec[] AllSpecs =
    [
        new()
        {
            // The Volume and Amount entries differ only in Kind, Title and the useAmount/amount
            // flag passed to every delegate. AxisMin and AxisMax stay zero here and for MACD,
            // whose axis modes are not FixedRange; only KDJ and RSI use FixedRange with 0 to 100.
            // The minute mapper gets ctx.Session and no series cache, while the daily mapper and
            // legend builders get ctx.Caches?.Series.
            Kind = IndexMarketSubIndicatorKind.Volume,
            Title = IndexMarketVolumeLegendCopyPresenter.Volume,
            NeedsOhlc = false,
            AxisMode = IndexMarketSubAxisMode.AutoFromZero,
            AxisMin = 0d,
            AxisMax = 0d,
            ClampToAxis = false,
            ReferenceLevels = [],
            ValueFormat = IndexMarketSubValueFormat.Volume,
            LegendTitleThemeKey = "TextCyan",
            LegendUsesSegments = true,
            Params = ["VolumeMaSlots"],
            MapDaily = ctx => IndexMarketSubChartMapper.MapVolumeBars(
                ctx.AllBars, ctx.Start, ctx.Count, ctx.Width, ctx.Height, ctx.Slot, ctx.BarWidth, useAmount: false,
                ctx.Params, ctx.Caches?.Series),
            MapMinute = ctx => IndexMarketSubChartMapper.MapMinuteSessionVolume(
                ctx.Bars, ctx.Session, ctx.Count, ctx.Height, ctx.BarWidth, useAmount: false, ctx.Params),
            BuildLegend = ctx => IndexMarketChartLegendPresenter.BuildVolumeLegend(
                ctx.Bars, ctx.AbsoluteIndex, useAmount: false, ctx.Params, ctx.Caches?.Series),
            BuildLegendSegments = ctx => IndexMarketChartLegendPresenter.BuildVolumeLegendSegments(
                ctx.Bars, ctx.AbsoluteIndex, useAmount: false, ctx.Params, ctx.Caches?.Series),
            BuildTipRows = ctx => BuildVolumeTipRows(ctx, amount: false)
        },
        new()
        {
            Kind = IndexMarketSubIndicatorKind.Amount,
            Title = IndexMarketVolumeLegendCopyPresenter.Amount,
            NeedsOhlc = false,
            AxisMode = IndexMarketSubAxisMode.AutoFromZero,
            AxisMin = 0d,
            AxisMax = 0d,
            ClampToAxis = false,
            ReferenceLevels = [],
            ValueFormat = IndexMarketSubValueFormat.Volume,
            LegendTitleThemeKey = "TextCyan",
            LegendUsesSegments = true,
            Params = ["VolumeMaSlots"],
            MapDaily = ctx => IndexMarketSubChartMapper.MapVolumeBars(
                ctx.AllBars, ctx.Start, ctx.Count, ctx.Width, ctx.Height, ctx.Slot, ctx.BarWidth, useAmount: true,
                ctx.Params, ctx.Caches?.Series),
            MapMinute = ctx => IndexMarketSubChartMapper.MapMinuteSessionVolume(
                ctx.Bars, ctx.Session, ctx.Count, ctx.Height, ctx.BarWidth, useAmount: true, ctx.Params),
            BuildLegend = ctx => IndexMarketChartLegendPresenter.BuildVolumeLegend(
                ctx.Bars, ctx.AbsoluteIndex, useAmount: true, ctx.Params, ctx.Caches?.Series),
            BuildLegendSegments = ctx => IndexMarketChartLegendPresenter.BuildVolumeLegendSegments(
                ctx.Bars, ctx.AbsoluteIndex, useAmount: true, ctx.Params, ctx.Caches?.Series),
            BuildTipRows = ctx => BuildVolumeTipRows(ctx, amount: true)
        },
        new()
        {
            Kind = IndexMarketSubIndicatorKind.Macd,
            Title = "MACD",
            NeedsOhlc = false,
            AxisMode = IndexMarketSubAxisMode.Signed,
            AxisMin = 0d,
            AxisMax = 0d,
            ClampToAxis = false,
            ReferenceLevels = [0d],
            ValueFormat = IndexMarketSubValueFormat.Signed2,
            LegendTitleThemeKey = "TextCyan",
            LegendUsesSegments = false,
            Params = ["MacdFast", "MacdSlow", "MacdSignal"],
            MapDaily = ctx => IndexMarketSubChartMapper.MapMacd(
                ctx.AllBars, ctx.Start, ctx.Count, ctx.Width, ctx.Height, ctx.Slot, ctx.Caches?.Macd, ctx.Params),
            MapMinute = ctx => IndexMarketSubChartMapper.MapMinuteSessionMacd(
                ctx.Bars, ctx.Session, ctx.Count, ctx.Height, ctx.Caches?.Macd, ctx.Params),
            BuildLegend = ctx => IndexMarketChartLegendPresenter.BuildMacdLegend(
                ctx.Bars, ctx.AbsoluteIndex, ctx.Caches?.Macd, ctx.Params),
            BuildTipRows = ctx =>
            {
                // Without a cache the whole MACD series is recomputed from the closes of every bar
                // in ctx.Bars on each tip request, then read at AbsoluteIndex, so the index must
                // address the full bar list rather than the visible window.
                IndexMarketIndicatorEngine.MacdSeries macd = ctx.Caches?.Macd
                                                             ?? IndexMarketIndicatorEngine.ComputeMacd(
                                                                 ctx.Bars.Select(item => item.Close).ToArray(),
                                                                 ctx.Params.MacdFast,
                                                                 ctx.Params.MacdSlow,
                                                                 ctx.Params.MacdSignal);
                // DIF and DEA use plain formatting in cyan, while the histogram uses signed
                // formatting with the UpDown tone, so its sign decides the colour.
                return new[]
                {
                    new IndexMarketCrosshairPresenter.TipRow(
                        "DIF",
                        IndexMarketCrosshairPresenter.FormatIndicatorValue(macd.Dif, ctx.AbsoluteIndex),
                        IndexMarketCrosshairPresenter.TipValueTone.Cyan),
                    new IndexMarketCrosshairPresenter.TipRow(
                        "DEA",
                        IndexMarketCrosshairPresenter.FormatIndicatorValue(macd.Dea, ctx.AbsoluteIndex),
                        IndexMarketCrosshairPresenter.TipValueTone.Cyan),
                    new IndexMarketCrosshairPresenter.TipRow(
                        "MACD",
                        IndexMarketCrosshairPresenter.FormatIndicatorSignedValue(macd.Histogram, ctx.AbsoluteIndex),
                        IndexMarketCrosshairPresenter.TipValueTone.UpDown)
                };
            }
        },
        new()
        {
            Kind = IndexMarketSubIndicatorKind.Kdj,
            Title = "KDJ",
            NeedsOhlc = true,
            AxisMode = IndexMarketSubAxisMode.FixedRange,
            AxisMin = 0d,
            AxisMax = 100d,
            ClampToAxis = true,
            ReferenceLevels = [20d, 80d],
            ValueFormat = IndexMarketSubValueFormat.Signed2,
            LegendTitleThemeKey = "TextMuted",
            LegendUsesSegments = true,
            Params = ["KdjPeriod", "KdjKSmooth", "KdjDSmooth"],
            MapDaily = ctx => IndexMarketSubChartMapper.MapKdj(
                ctx.AllBars, ctx.Start, ctx.Count, ctx.Width, ctx.Height, ctx.Slot, ctx.Caches?.Kdj, ctx.Params),
            MapMinute = ctx => IndexMarketSubChartMapper.MapMinuteSessionKdj(
                ctx.Bars, ctx.Session, ctx.Count, ctx.Height, ctx.Caches?.Kdj, ctx.Params),
            BuildLegend = ctx => IndexMarketChartLegendPresenter.BuildKdjLegend(
                ctx.Bars, ctx.AbsoluteIndex, ctx.Caches?.Kdj, ctx.Params),
            BuildLegendSegments = ctx => IndexMarketChartLegendPresenter.BuildKdjLegendSegments(
                ctx.Bars, ctx.AbsoluteIndex, ctx.Caches?.Kdj, ctx.Params),
            BuildTipRows = ctx =>
            {
                // KDJ is computed from whole bars rather than from closes alone, which matches
                // NeedsOhlc being true only on this entry. It is also the only entry with
                // ClampToAxis set and the only one using the muted legend title key.
                IndexMarketIndicatorEngine.KdjSeries kdj = ctx.Caches?.Kdj
                                                           ?? IndexMarketIndicatorEngine.ComputeKdj(
                                                               ctx.Bars,
                                                               ctx.Params.KdjPeriod,
                                                               ctx.Params.KdjKSmooth,
                                                               ctx.Params.KdjDSmooth);
                // All three rows use the same unsigned formatting and cyan tone; J gets no signed
                // treatment, unlike the MACD histogram.
                return new[]
                {
                    new IndexMarketCrosshairPresenter.TipRow(
                        "K",
                        IndexMarketCrosshairPresenter.FormatIndicatorValue(kdj.K, ctx.AbsoluteIndex),
                        IndexMarketCrosshairPresenter.TipValueTone.Cyan),
                    new IndexMarketCrosshairPresenter.TipRow(
                        "D",
                        IndexMarketCrosshairPresenter.FormatIndicatorValue(kdj.D, ctx.AbsoluteIndex),
                        IndexMarketCrosshairPresenter.TipValueTone.Cyan),
                    new IndexMarketCrosshairPresenter.TipRow(
                        "J",
                        IndexMarketCrosshairPresenter.FormatIndicatorValue(kdj.J, ctx.AbsoluteIndex),
                        IndexMarketCrosshairPresenter.TipValueTone.Cyan)
                };
            }
        },
        new()
        {
            Kind = IndexMarketSubIndicatorKind.Rsi,
            Title = "RSI",
            NeedsOhlc = false,
            AxisMode = IndexMarketSubAxisMode.FixedRange,
            AxisMin = 0d,
            AxisMax = 100d,
            ClampToAxis = false,
            ReferenceLevels = [20d, 80d],
            ValueFormat = IndexMarketSubValueFormat.Plain0,
            LegendTitleThemeKey = "TextCyan",
            LegendUsesSegments = false,
            Params = ["RsiPeriod"],
            MapDaily = ctx => IndexMarketSubChartMapper.MapRsi(
                ctx.AllBars, ctx.Start, ctx.Count, ctx.Width, ctx.Height, ctx.Slot, ctx.Caches?.Rsi, ctx.Params),
            MapMinute = ctx => IndexMarketSubChartMapper.MapMinuteSessionRsi(
                ctx.Bars, ctx.Session, ctx.Count, ctx.Height, ctx.Caches?.Rsi, ctx.Params),
            BuildLegend = ctx => IndexMarketChartLegendPresenter.BuildRsiLegend(
                ctx.Bars, ctx.AbsoluteIndex, ctx.Caches?.Rsi, ctx.Params),
            BuildTipRows = ctx =>
            {
                // RSI needs only closes and one period; as with MACD, a null cache means a full
                // recompute over ctx.Bars for each tip.
                double[] rsi = ctx.Caches?.Rsi ?? IndexMarketIndicatorEngine.ComputeRsi(
                    ctx.Bars.Select(item => item.Close).ToArray(),
                    ctx.Params.RsiPeriod);
                // RSI gives a single tip row, against three for MACD and KDJ.
                return
                [
                    new IndexMarketCrosshairPresenter.TipRow(
                        "RSI",
                        IndexMarketCrosshairPresenter.FormatIndicatorValue(rsi, ctx.AbsoluteIndex),
                        IndexMarketCrosshairPresenter.TipValueTone.Cyan)
                ];
            }
        }
    ];

    /// <summary>
    /// Exposes the backing array through a read-only view, so callers share the same spec instances
    /// and cannot replace entries.
    /// </summary>
    public static IReadOnlyList<IndexMarketSubIndicatorSpec> All => AllSpecs;

    /// <summary>
    /// Built once when the type is initialised, so it always mirrors AllSpecs order and never
    /// changes afterwards.
    /// </summary>
    public static IReadOnlyList<IndexMarketSubIndicatorKind> Tabs { get; } =
        AllSpecs.Select(spec => spec.Kind).ToArray();

    /// <summary>
    /// False for exactly the kinds that Get would answer with Unsupported, which lets callers tell
    /// the fallback from a real entry.
    /// </summary>
    public static bool Contains(IndexMarketSubIndicatorKind kind) =>
        AllSpecs.Any(spec => spec.Kind == kind);

    /// <summary>
    /// Linear scan over five entries; it never returns null.
    /// </summary>
    public static IndexMarketSubIndicatorSpec Get(IndexMarketSubIndicatorKind kind)
    {
        foreach (IndexMarketSubIndicatorSpec spec in AllSpecs)
        {
            if (spec.Kind == kind)
            {
                return spec;
            }
        }

        return Unsupported;
    }

    /// <summary>
    /// Builds the volume or amount tooltip: one row for the raw value of the hovered bar, then one
    /// row per usable moving-average slot, in the order of ctx.Params.VolumeMaSlots.
    /// </summary>
    private static IReadOnlyList<IndexMarketCrosshairPresenter.TipRow> BuildVolumeTipRows(
        IndexMarketSubLegendContext ctx,
        bool amount)
    {
        // AbsoluteIndex must be a valid index into ctx.Bars here; the range test further down
        // guards only the moving-average series.
        IndexMarketOhlcBar bar = ctx.Bars[ctx.AbsoluteIndex];
        var rows = new List<IndexMarketCrosshairPresenter.TipRow>
        {
            new(
                amount ? IndexMarketVolumeLegendCopyPresenter.Amount : IndexMarketVolumeLegendCopyPresenter.Volume,
                amount
                    ? IndexMarketCrosshairPresenter.FormatAmount(bar.Amount)
                    : IndexMarketCrosshairPresenter.FormatVolume(bar.Volume),
                IndexMarketCrosshairPresenter.TipValueTone.Cyan)
        };
        // The averages are taken over every bar, not just the visible range, so a moving-average
        // value at AbsoluteIndex can use bars before the window.
        double[] values = amount
            ? ctx.Bars.Select(item => item.Amount).ToArray()
            : ctx.Bars.Select(item => item.Volume).ToArray();
        // The averages are computed from the series CapValuesForMa returns for the resolved cap,
        // not from the raw values, while the first row still shows the bar's raw figure.
        double cap = IndexMarketVolumeScale.ResolveMax(values);
        double[] capped = IndexMarketVolumeScale.CapValuesForMa(values, cap);
        foreach (IndexMarketVolumeMaSlot slot in ctx.Params.VolumeMaSlots)
        {
            // Disabled slots and periods below 2 give no row; a one-bar average would only repeat
            // the bar's own value.
            if (!slot.Enabled || slot.Period < 2)
            {
                continue;
            }

            double[] maSeries = IndexMarketCandleMapper.ComputeVolumeSma(capped, slot.Period);
            // A slot is skipped when the index lies outside the series or the average there is NaN
            // or infinite, so no placeholder text is shown for it.
            if (ctx.AbsoluteIndex < 0
                || ctx.AbsoluteIndex >= maSeries.Length
                || !double.IsFinite(maSeries[ctx.AbsoluteIndex]))
            {
                continue;
            }

            string maValueText = amount
                ? IndexMarketCrosshairPresenter.FormatAmount(maSeries[ctx.AbsoluteIndex])
                : IndexMarketCrosshairPresenter.FormatVolume(maSeries[ctx.AbsoluteIndex]);
            // Labels come from the period, e.g. period 5 gives "MA5"; two slots with the same
            // period would give two rows with the same label.
            rows.Add(new IndexMarketCrosshairPresenter.TipRow(
                $"MA{slot.Period}",
                maValueText,
                IndexMarketCrosshairPresenter.TipValueTone.Cyan));
        }

        return rows;
    }
}
