using System;
using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>
/// 权益曲线折线坐标构建 Presenter。
/// <para>
/// 业务要点：将权益序列映射到 <see cref="AccountReportEquityCurveLayoutPresenter.PlotBox"/> 内坐标；Y 轴使用
/// <c>minY</c>、<c>maxY</c> 线性映射；输出 <see cref="Point2"/> 仅 X/Y 两字段，供界面层组装折线，与具体 UI 类型解耦。
/// </para>
/// </summary>
public static class AccountReportEquityCurvePathBuildPresenter
{
    /// <summary>折线顶点（浮点坐标，不依赖具体 UI 框架的点类型）。</summary>
    public readonly record struct Point2(double X, double Y);

    /// <summary>
    /// 将权益序列映射为坐标列表（索引对齐 <paramref name="equity"/>）。
    /// </summary>
    /// <param name="equity">收盘权益序列（按时间顺序）。</param>
    /// <param name="plot">绘图盒。</param>
    /// <param name="minY">Y 轴下界（逻辑坐标）。</param>
    /// <param name="maxY">Y 轴上界；与 <paramref name="minY"/> 之差若过小则内部钳位以避免除零。</param>
    public static Point2[] BuildPathPoints(
        IReadOnlyList<double> equity,
        AccountReportEquityCurveLayoutPresenter.PlotBox plot,
        double minY,
        double maxY)
    {
        ArgumentNullException.ThrowIfNull(equity);
        // Each output point is aligned by index with equity, so callers can map a hovered point
        // straight back to its source value.
        var n = equity.Count;
        if (n == 0)
        {
            return [];
        }

        // Clamps the span so minY == maxY (a flat series) or an inverted range never divides by
        // zero; a flat series then maps to the bottom edge.
        var spanY = Math.Max(0.0001, maxY - minY);
        var points = new Point2[n];
        for (var i = 0; i < n; i++)
        {
            // With a single value, n - 1 is 0, so the divisor becomes 1 and the lone point sits at
            // plot.Left. With n = 5 and Width 400, the points fall at x offsets 0, 100, 200, 300
            // and 400.
            var x = plot.Left + (plot.Width * i) / Math.Max(1, n - 1);
            var t = (equity[i] - minY) / spanY;
            // Screen Y grows downward, so t is flipped: t = 1 (maxY) lands on plot.Top and t = 0
            // (minY) lands on plot.Top + Height. Values outside the range fall outside the box.
            var y = plot.Top + (plot.Height * (1.0 - t));
            points[i] = new Point2(x, y);
        }

        return points;
    }
}
