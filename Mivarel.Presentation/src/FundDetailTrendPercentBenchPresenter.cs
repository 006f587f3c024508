/*
 * Picks the benchmark point for percent mode and reads its value. An in-range interaction index
 * wins; otherwise the first visible index is clamped into the series.
 */
using System;
using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>百分比模式下的基准下标与净值。</summary>
public static class FundDetailTrendPercentBenchPresenter
{
    public static int ResolveIndex(int valueCount, int interactionBenchmarkIndex, int visibleStart, int visibleEnd)
    {
        if (valueCount <= 0)
            return 0;

        if (interactionBenchmarkIndex >= 0 && interactionBenchmarkIndex < valueCount)
            return interactionBenchmarkIndex;

        // Example: 10 values, interaction index −1 and visibleStart 12 give index 9.
        return Math.Clamp(visibleStart, 0, valueCount - 1);
    }

    public static double ResolveMark(IReadOnlyList<double> values, int interactionBenchmarkIndex,
        int visibleStart, int visibleEnd)
    {
        ArgumentNullException.ThrowIfNull(values);
        int idx = ResolveIndex(values.Count, interactionBenchmarkIndex, visibleStart, visibleEnd);
        // Index 0 from ResolveIndex does not exist in an empty list, so 0 is returned here
        // instead.
        if (values.Count == 0)
            return 0d;

        return values[idx];
    }
}
