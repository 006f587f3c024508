/*
 * Computes the lines of the chart grid and decides whether an existing grid can be kept when the
 * control size changes.
 */
namespace Mivarel.Presentation;

public static class FundDetailTrendGridPresenter
{
    public const double DefaultSizeEpsilon = 0.5;
    public const double MinRenderableSize = 4d;

    public readonly record struct Line(double X1, double Y1, double X2, double Y2);

    /// <summary>
    /// The grid is reused only if it has at least one existing child and both dimensions are within
    /// epsilon of the cached size. With no children it is always rebuilt.
    /// </summary>
    public static bool ShouldSkipRebuild(
        int childrenCount,
        double width,
        double height,
        double cachedWidth,
        double cachedHeight,
        double epsilon = DefaultSizeEpsilon) =>
        childrenCount > 0
        && Math.Abs(width - cachedWidth) < epsilon
        && Math.Abs(height - cachedHeight) < epsilon;

    public static bool IsTooSmall(double width, double height, double minSize = MinRenderableSize) =>
        width < minSize || height < minSize;

    public static IReadOnlyList<Line> BuildLines(double width, double height, int horizontalGridCount, int verticalGridCount)
    {
        // Fewer than two divisions in either direction would give no interior line, so nothing is
        // drawn.
        if (IsTooSmall(width, height) || horizontalGridCount < 2 || verticalGridCount < 2)
            return Array.Empty<Line>();

        // Only interior lines are drawn, count minus one in each direction, each rounded to a
        // whole pixel. For example, width 100 with 4 vertical divisions gives x at 25, 50 and 75.
        var lines = new List<Line>(horizontalGridCount + verticalGridCount - 2);

        for (int i = 1; i < horizontalGridCount; i++)
        {
            double y = Math.Round(height * i / horizontalGridCount);
            lines.Add(new Line(0d, y, width, y));
        }

        for (int i = 1; i < verticalGridCount; i++)
        {
            double x = Math.Round(width * i / verticalGridCount);
            lines.Add(new Line(x, 0d, x, height));
        }

        return lines;
    }
}
