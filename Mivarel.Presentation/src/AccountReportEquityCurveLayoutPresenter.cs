/*
 * Pure geometry helpers for the equity-curve chart. They size the section and the pixel buffer,
 * fit the plot box to the left of the right-hand axis gutter, and place ticks and hover positions.
 * They also compute the percent change from a baseline. ResolveHoverIndex and ResolveSnappedX are
 * inverses, mapping linearly between pixels and the indices of count evenly spaced points.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 报告页「净值曲线」的绘图区几何、刻度与悬停位置计算。
/// </summary>
public static class AccountReportEquityCurveLayoutPresenter
{
    public readonly record struct PixelSize(int Width, int Height);

    public readonly record struct PlotBox(double Left, double Top, double Width, double Height)
    {
        public double Right => Left + Width;
        public double Bottom => Top + Height;
    }

    public const double PlotLeft = 6;
    public const double PlotTop = 8;
    /// <summary>绘图区右缘留白，为右侧金额 Y 轴预留。</summary>
    public const double RightAxisGutter = 78;
    public const double MinPlotWidth = 11;
    public const double MinPlotHeight = 13;
    public const double MinSectionHeight = 320;
    public const double BaselineEpsilon = 1e-4;

    public static double ResolveSectionHeight(double height)
        => Math.Max(MinSectionHeight, height);

    /// <summary>
    /// Rounded dimensions are floored at 1, so a collapsed control still yields at least 1×1.
    /// </summary>
    public static PixelSize ResolvePixelSize(double actualWidth, double actualHeight)
        => new(Math.Max(1, (int)Math.Round(actualWidth)), Math.Max(1, (int)Math.Round(actualHeight)));

    /// <summary>
    /// Width loses the 78 px gutter and height is used as is, each with a small minimum; e.g. width
    /// 400 gives plot width 322.
    /// </summary>
    public static PlotBox ResolvePlotBox(double width, double height)
        => new(
            PlotLeft,
            PlotTop,
            Math.Max(MinPlotWidth, width - RightAxisGutter),
            Math.Max(MinPlotHeight, height));

    /// <summary>
    /// Centres a label of about 16 px on y and keeps it inside the canvas; e.g. y 100 on a 300-high
    /// canvas gives 92.
    /// </summary>
    public static double ResolveAxisLabelTop(double y, double canvasHeight)
        => Math.Clamp(y - 8, 0, Math.Max(0, canvasHeight - 16));

    /// <summary>
    /// Maps tick 0..5 to the index k/5 of the way through, capped at the last point; e.g. 11 points
    /// and tickK 5 give 11, capped to 10.
    /// </summary>
    public static int ResolveTickIndex(int tickK, int pointCount)
    {
        if (pointCount <= 0) return 0;
        return Math.Min(pointCount - 1, (int)Math.Round((double)pointCount * tickK / 5d));
    }

    public static double ResolveTickX(double plotLeft, double plotWidth, double ratioX)
        => Math.Round(plotLeft + plotWidth * Math.Clamp(ratioX, 0d, 1d));

    public static int ResolveHoverIndex(double pointerX, double plotLeft, double plotWidth, int count)
    {
        if (count <= 1) return 0;
        // Clamps the pointer offset into the plot and scales it to 0..count-1; e.g. width 200,
        // offset 100 and 5 points give 2.
        return (int)Math.Round(Math.Clamp(pointerX - plotLeft, 0, plotWidth) / Math.Max(1, plotWidth) * (count - 1));
    }

    /// <summary>
    /// e.g. index 2 of 5 across width 200 lands at plotLeft + 100; a single point sits at plotLeft.
    /// </summary>
    public static double ResolveSnappedX(double plotLeft, double plotWidth, int index, int count)
        => count <= 1 ? plotLeft : plotLeft + plotWidth * ((double)index / (count - 1));

    /// <summary>
    /// The upper bound is kept at least plotTop + 1, so Math.Clamp never gets a max below its min.
    /// </summary>
    public static double ClampPointerY(double pointerY, double plotTop, double plotBottom)
        => Math.Clamp(pointerY, plotTop, Math.Max(plotTop + 1, plotBottom));

    public static double ClampPointerX(double pointerX, double plotLeft, double plotRight)
        => Math.Clamp(pointerX, plotLeft, plotRight);

    /// <summary>涨跌幅：(current/baseline-1)×100；baseline≈0 返回 0。</summary>
    public static double ResolveChangePctFromBaseline(double baseline, double current, double epsilon = BaselineEpsilon)
        => Math.Abs(baseline) > epsilon ? (current / baseline - 1D) * 100D : 0;

    public static double AtLeastOne(double value) => Math.Max(1, value);
}
