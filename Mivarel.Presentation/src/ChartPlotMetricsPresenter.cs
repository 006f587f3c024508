/*
 * Maps data values and point indexes to pixel positions and back, with all three mappings sharing
 * the same width, height and min/max inputs so they agree with one another.
 */
using System;

namespace Mivarel.Presentation;

/// <summary>
/// Value/index to pixel mapping for the main chart plot view.
/// </summary>
public static class ChartPlotMetricsPresenter
{
    /// <summary>Tiny denominator guard when <c>max == min</c>.</summary>
    public const double MinValueRange = 1e-9;

    public static double ResolveValueRange(double min, double max)
    {
        return Math.Max(max - min, MinValueRange);
    }

    public static double ValueToY(double value, double min, double max, double height)
    {
        var range = ResolveValueRange(min, max);
        // Y grows downward, so for min 10, max 20 and height 100, the value 15 maps to 100 -
        // 5/10*100 = 50.
        return height - (value - min) / range * height;
    }

    public static double IndexToX(int index, int count, double width)
    {
        if (count <= 1)
        {
            return width * 0.5;
        }

        // Index 0 lands on the left edge and index count-1 on the right edge.
        return width * index / (count - 1);
    }

    public static int SnapNearestIndex(double x, int count, double width)
    {
        if (count <= 1 || width < 1)
        {
            return 0;
        }

        // A pointer outside the plot clamps to the first or last index.
        return (int)Math.Round(Math.Clamp(x / width, 0, 1) * (count - 1));
    }
}
