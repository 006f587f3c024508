/*
 * Describes one sub-chart indicator as a set of init-only settings: its kind, title, parameter
 * names, reference levels, axis range and clamping, value format and legend styling. Its behaviour
 * comes from optional delegates that turn a daily or minute context into a plot and a legend
 * context into legend text, segments or tip rows. The two record structs bundle the inputs those
 * delegates receive.
 */
using System;
using System.Collections.Generic;
using Mivarel.Presentation;

namespace Mivarel.Presentation;
public sealed class IndexMarketSubIndicatorSpec
    {
        public IndexMarketSubIndicatorKind Kind { get; init; }
        public string Title { get; init; } = string.Empty;

        public bool NeedsOhlc { get; init; }

        /// <summary>
        /// Both lists start as empty arrays rather than null, so a spec that sets neither still has
        /// lists to read.
        /// </summary>
        public IReadOnlyList<string> Params { get; init; } = System.Array.Empty<string>();
        public IReadOnlyList<double> ReferenceLevels { get; init; } = System.Array.Empty<double>();

        public IndexMarketSubAxisMode AxisMode { get; init; }
        public double AxisMin { get; init; }
        public double AxisMax { get; init; }
        public bool ClampToAxis { get; init; }

        public IndexMarketSubValueFormat ValueFormat { get; init; }

        /// <summary>
        /// Unless a spec sets it, the legend title uses the "TextCyan" theme key.
        /// </summary>
        public string LegendTitleThemeKey { get; init; } = "TextCyan";
        public bool LegendUsesSegments { get; init; }

        /// <summary>
        /// Every delegate is nullable, so a spec may leave any of them unset.
        /// </summary>
        public Func<IndexMarketSubDailyContext, IndexMarketSubChartPlot>? MapDaily { get; init; }
        public Func<IndexMarketSubMinuteContext, IndexMarketSubChartPlot>? MapMinute { get; init; }

        public Func<IndexMarketSubLegendContext, string>? BuildLegend { get; init; }
        public Func<IndexMarketSubLegendContext, IReadOnlyList<IndexMarketLegendSegment>>? BuildLegendSegments { get; init; }
        public Func<IndexMarketSubLegendContext, IReadOnlyList<IndexMarketCrosshairPresenter.TipRow>>? BuildTipRows { get; init; }
    }

    public readonly record struct IndexMarketSubMinuteContext(
        IReadOnlyList<IndexMarketOhlcBar> Bars,
        IndexMarketSubChartMapper.MinuteSessionPlotContext Session,
        int Count,
        double Height,
        double BarWidth,
        IndexMarketSubIndicatorParams Params,
        IndexMarketSubIndicatorCaches Caches);

    /// <summary>
    /// Carries a single bar position plus the shared parameters and caches for legend and tip
    /// building.
    /// </summary>
    public readonly record struct IndexMarketSubLegendContext(
        IReadOnlyList<IndexMarketOhlcBar> Bars,
        int AbsoluteIndex,
        IndexMarketSubIndicatorParams Params,
        IndexMarketSubIndicatorCaches Caches);
