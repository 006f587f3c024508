/*
 * Compare-chart geometry: plot size is the control size minus padding, floored at 1. A Y range
 * that is nearly flat is widened by 1 on each side, and X spreads indices evenly across the width.
 */
namespace Mivarel.Presentation;

public static class FundCompareChartLayoutPresenter
{
    public const double YRangeEpsilon = 0.0001;

    public static double ResolvePlotWidth(double actualWidth, double padLeft, double padRight)
        => Math.Max(1d, actualWidth - padLeft - padRight);

    public static double ResolvePlotHeight(double actualHeight, double padTop, double padBottom)
        => Math.Max(1d, actualHeight - padTop - padBottom);

    public static (double MinY, double MaxY) ExpandDegenerateYRange(double minY, double maxY, double epsilon = YRangeEpsilon)
    {
        if (Math.Abs(maxY - minY) < epsilon)
        {
            return (minY - 1d, maxY + 1d);
        }

        return (minY, maxY);
    }

    /// <summary>
    /// Index 0 lands at padLeft and index count-1 at padLeft+width. For example, padLeft 10, width
    /// 200, index 2 of 5 gives 10+400/4 = 110. When count is 1 the divisor becomes 1.
    /// </summary>
    public static double ResolvePointX(double padLeft, double width, int index, int count)
        => padLeft + width * index / Math.Max(1, count - 1);
}
