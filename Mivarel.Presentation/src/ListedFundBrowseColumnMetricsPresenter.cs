/*
 * Small helpers for column pixel widths: rounding a width to whole pixels, sizing a row map to at
 * least a minimum capacity, finding how many width entries carry over when the column count
 * changes, and deciding whether a width differs enough to be reapplied.
 */
namespace Mivarel.Presentation;

/// <summary>场内列表列头/单元格像素宽度纯逻辑（无 WinUI 列引用）。</summary>
public static class ListedFundBrowseColumnMetricsPresenter
{
    public const double WidthEpsilon = 0.01;

    /// <summary>
    /// Math.Round with no mode rounds midpoints to even, so 2.5 gives 2 and 3.5 gives 4.
    /// </summary>
    public static int RoundWidthToInt(double width)
    {
        return (int)Math.Round(width);
    }

    public static int ResolveRowMapCapacity(int rowCount, int minimum = 16)
    {
        return Math.Max(minimum, rowCount);
    }

    public static int ResolveCopyCount(int currentLength, int nextLength)
    {
        return Math.Min(currentLength, nextLength);
    }

    /// <summary>
    /// Example: current 100.004 and new 100.0 differ by 0.004, which is not above 0.01, so no
    /// update is needed.
    /// </summary>
    public static bool NeedsPixelWidthUpdate(double currentWidth, double newWidth, double epsilon = WidthEpsilon)
    {
        return Math.Abs(currentWidth - newWidth) > epsilon;
    }
}
