/*
 * Decides whether a resize calls for a redraw. It never does when either side is under 40;
 * otherwise it does when width or height moved by at least 0.5.
 */
namespace Mivarel.Presentation;

public static class FundCompareChartSizeDebouncePresenter
{
    public const double SizeEpsilonPx = 0.5;
    public static readonly TimeSpan DebounceInterval = TimeSpan.FromMilliseconds(16);

    public static bool ShouldScheduleRedraw(double previousWidth, double previousHeight, double width, double height)
    {
        if (width < 40d || height < 40d)
        {
            return false;
        }

        return Math.Abs(width - previousWidth) >= SizeEpsilonPx
               || Math.Abs(height - previousHeight) >= SizeEpsilonPx;
    }
}
