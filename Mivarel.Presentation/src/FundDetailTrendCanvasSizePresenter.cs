/*
 * Converts canvas sizes into pixel and plot dimensions, with floors that keep every span at least
 * one unit, or 0.0001 for value bounds, so scale divisions never hit zero.
 */
namespace Mivarel.Presentation;

public static class FundDetailTrendCanvasSizePresenter
{
    public readonly record struct PixelSize(int Width, int Height);

    public static int ResolvePixelEdge(double actual)
    {
        // Math.Round rounds halves to even here, so 2.5 gives 2. Sizes below 0.5 are raised to 1.
        return Math.Max(1, (int)Math.Round(actual));
    }

    public static PixelSize ResolvePixelSize(double actualWidth, double actualHeight)
    {
        return new PixelSize(ResolvePixelEdge(actualWidth), ResolvePixelEdge(actualHeight));
    }

    public static int ResolvePlotExtent(int pixelEdge)
    {
        return Math.Max(1, pixelEdge - 1);
    }

    public static double ResolveSafePlotSpan(double span)
    {
        return Math.Max(1d, span);
    }

    public static double ResolveBoundSpan(double maximum, double minimum)
    {
        // Equal or inverted bounds give 0.0001 instead of zero or a negative span.
        return Math.Max(0.0001, maximum - minimum);
    }

    public static double ResolveLivePlotWidth(double actualWidth)
    {
        // For example, a width of 300.4 rounds to 300 and gives a plot width of 299.
        return Math.Max(1d, Math.Round(actualWidth) - 1d);
    }

    public static bool IsLivePlotWidthStale(double livePlotWidth, double cachedPlotWidth, double tolerance = 1d)
    {
        // Only a difference strictly greater than the tolerance counts as stale, so a 1-pixel
        // change with the default tolerance does not.
        return Math.Abs(livePlotWidth - cachedPlotWidth) > tolerance;
    }

    public static (double X, double Y) ResolveContextMenuFallback(double canvasActualWidth, double canvasActualHeight, double yRatio)
    {
        // The fallback menu position is the horizontal centre, at yRatio of the height, and
        // neither coordinate goes below zero.
        return (Math.Max(0d, canvasActualWidth / 2d), Math.Max(0d, canvasActualHeight * yRatio));
    }
}
