namespace Mivarel.Presentation;

/// <summary>
/// K 线 / 走势 Y 轴右侧标签布局（无 WPF）：按比例定位 + 行间最小间隙合法性。
/// UI 量宽后，经本类得到 Canvas 坐标，不 <c>Remove</c> 控件。
/// </summary>
public static class IndexMarketAxisLabelLayoutPresenter
{
    /// <summary>标签 Canvas 坐标。</summary>
    public readonly record struct Placement(double Left, double Top);

    /// <param name="ratioFromTop">价-轴比例，0 = 底部，1 = 顶部。</param>
    /// <param name="labelWidth">标签宽度（已量）。</param>
    /// <param name="labelHeight">标签高度（已量）。</param>
    /// <param name="axisWidth">轴格宽度（<c>ActualWidth</c>）。</param>
    /// <param name="axisHeight">轴格高度。</param>
    /// <param name="rightPadding">距右侧内边距。</param>
    /// <param name="minGapPx">相邻中心最小间隙；<c>&lt;=0</c> 时不做间隙校验。</param>
    /// <param name="placedCenters">已放置标签中心 Y（按绘制顺序）；用于间隙校验。</param>
    /// <returns>false 表示应跳过该标签，true 表示写 Canvas 坐标。</returns>
    public static bool TryResolveRightAxis(
        double ratioFromTop,
        double labelWidth,
        double labelHeight,
        double axisWidth,
        double axisHeight,
        double rightPadding,
        double minGapPx,
        IReadOnlyList<double>? placedCenters,
        out Placement placement)
    {
        placement = default;

        // Negative measured heights are treated as zero so centering and clamping stay in range.
        var h = Math.Max(0.0, labelHeight);
        // The label is centered on the ratio line, so a ratio of 1 puts the center at axisHeight
        // and a ratio of 0 at y 0; the clamp then keeps the label inside the axis.
        var top = ratioFromTop * axisHeight - h * 0.5;
        // When the label is taller than the axis, the upper bound becomes 0 and the label is
        // pinned to the top.
        top = Math.Clamp(top, 0.0, Math.Max(0.0, axisHeight - h));

        // The gap check uses the clamped center, so labels pushed to an edge can collide with each
        // other and be skipped.
        var center = top + h * 0.5;
        if (minGapPx > 0.0 && placedCenters is not null)
        {
            for (var i = 0; i < placedCenters.Count; i++)
            {
                // A gap exactly equal to minGapPx is allowed; only strictly closer centers cause a
                // skip.
                if (Math.Abs(placedCenters[i] - center) < minGapPx)
                    return false;
            }
        }

        // The label is right-aligned inside the padding; negative width or padding counts as zero,
        // and left never goes below 0 on narrow axes.
        var left = Math.Max(0.0, axisWidth - Math.Max(0.0, labelWidth) - Math.Max(0.0, rightPadding));
        placement = new Placement(left, top);
        return true;
    }

    /// <summary>竖线时间比例 → gridX。</summary>
    public static double ResolveGridX(double width, double ratioFromTopOrLeft) =>
        width * Math.Clamp(ratioFromTopOrLeft, 0.0, 1.0);
}
