/*
 * Decides where a chart polyline should be cut into separate segments and counts the segments that
 * result. A break occurs when x goes backward, when x jumps too far, when either point lies
 * outside the plot vertically, or, if enabled, when y jumps steeply.
 */
using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>
/// 主图/副图折线路径分段规则。
/// </summary>
public static class IndexMarketLinePathSegments
{
    /// <summary>相邻点垂直跳变超过绘图高度该比例时截断折线。</summary>
    public const double SteepYRatio = 0.35;

    public static double ClampPlotY(double y, double height)
    {
        if (!(height < 1))
            y = Math.Clamp(y, 0, height);
        return y;
    }

    public static bool ShouldBreakSegment(
        IndexMarketChartPoint prev,
        IndexMarketChartPoint next,
        double plotWidth,
        double plotHeight,
        bool breakOnSteepY = true)
    {
        if (plotWidth > 1)
        {
            // The allowed x gap is 4% of the width but never less than 12: a width of 200 allows
            // 12, and a width of 1000 allows 40. The 0.5 tolerance ignores tiny backward steps.
            var maxGap = Math.Max(12, plotWidth * 0.04);
            if (next.X + 0.5 < prev.X || next.X - prev.X > maxGap)
                return true;
        }

        if (plotHeight > 1)
        {
            if (prev.Y < 0 || prev.Y > plotHeight || next.Y < 0 || next.Y > plotHeight)
                return true;
        }

        return breakOnSteepY && plotHeight > 1 && Math.Abs(next.Y - prev.Y) > plotHeight * SteepYRatio;
    }

    public static int CountSegments(
        IReadOnlyList<IndexMarketChartPoint> points,
        double plotWidth,
        double plotHeight,
        bool breakOnSteepY = true)
    {
        if (points.Count == 0)
            return 0;

        // A single point makes one segment, and each break between neighbours adds one more.
        var segments = 1;
        for (var i = 1; i < points.Count; i++)
        {
            if (ShouldBreakSegment(points[i - 1], points[i], plotWidth, plotHeight, breakOnSteepY))
                segments++;
        }

        return segments;
    }
}
