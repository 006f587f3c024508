namespace Mivarel.Presentation;

/// <summary>
/// Pure placement math for the detail trend hover bubble. WPF hosts supply measured size and plot bounds.
/// </summary>
public static class FundDetailTrendHoverBubbleLayoutPresenter
{
    public const double DefaultPointerOffset = 14d;
    public const double DefaultEdgePadding = 2d;
    private const double MaxCoordinate = 1_000_000_000d;

    /// <summary>
    /// Garbage geometry or oversized anchors must not throw. Non-finite values fall back to sane defaults,
    /// magnitudes are saturated, and the inner clamp range stays non-inverted (legacy callers may pass
    /// huge pointer offsets to exercise keep-inside-plot floor behavior).
    /// </summary>
    public static Placement Resolve(
        double anchorX,
        double anchorY,
        double bubbleWidth,
        double bubbleHeight,
        double leftPadding,
        double plotWidth,
        double topPadding,
        double plotHeight,
        double pointerOffset = DefaultPointerOffset,
        double edgePadding = DefaultEdgePadding)
    {
        var safeLeft = SafeNonNegative(leftPadding, 0d);
        var safeTop = SafeNonNegative(topPadding, 0d);
        var safeWidth = SafeNonNegative(plotWidth, fallback: 1d, minimum: 1d);
        var safeHeight = SafeNonNegative(plotHeight, fallback: 1d, minimum: 1d);
        var safeBubbleWidth = SafeNonNegative(bubbleWidth, fallback: 1d, minimum: 1d);
        var safeBubbleHeight = SafeNonNegative(bubbleHeight, fallback: 1d, minimum: 1d);
        var safePointerOffset = SafeNonNegative(pointerOffset, fallback: DefaultPointerOffset);
        var safeEdgePadding = SafeNonNegative(edgePadding, fallback: DefaultEdgePadding);

        // A non-finite anchor falls back to the plot's top-left corner; an anchor outside the plot
        // is pulled inside.
        var safeAnchorX = Math.Clamp(double.IsFinite(anchorX) ? anchorX : safeLeft, safeLeft, safeLeft + safeWidth);
        var safeAnchorY = Math.Clamp(double.IsFinite(anchorY) ? anchorY : safeTop, safeTop, safeTop + safeHeight);

        var plotRight = safeLeft + safeWidth;
        var plotBottom = safeTop + safeHeight;

        // Largest left that keeps the bubble inside the plot, never below the plot's left edge, so
        // the clamp range cannot invert when the bubble is wider than the plot.
        var maxLeftBeforeFlip = Math.Max(safeLeft, plotRight - safeBubbleWidth - safeEdgePadding);
        var maxTopBeforeFlip = Math.Max(safeTop, plotBottom - safeBubbleHeight - safeEdgePadding);

        // Bubble sits to the lower right of the pointer, flipping to the left or above when it
        // would overflow the edge padding.
        var proposedLeft = safeAnchorX + safePointerOffset;
        if (proposedLeft + safeBubbleWidth > plotRight - safeEdgePadding)
            proposedLeft = safeAnchorX - safePointerOffset - safeBubbleWidth;

        var proposedTop = safeAnchorY + safePointerOffset;
        if (proposedTop + safeBubbleHeight > plotBottom - safeEdgePadding)
            proposedTop = safeAnchorY - safePointerOffset - safeBubbleHeight;

        // The final clamp keeps the bubble in the plot even after flipping.
        return new Placement(
            Left: Math.Clamp(proposedLeft, safeLeft, maxLeftBeforeFlip),
            Top: Math.Clamp(proposedTop, safeTop, maxTopBeforeFlip));
    }

    /// <summary>
    /// Saturates at 1e9 so huge inputs cannot overflow the sums above.
    /// </summary>
    private static double SafeNonNegative(double value, double fallback, double minimum = 0d)
        => Math.Clamp(double.IsFinite(value) ? value : fallback, minimum, MaxCoordinate);

    public readonly record struct Placement(double Left, double Top);
}
