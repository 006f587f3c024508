/*
 * Computes horizontal scroll bar settings from viewport and content widths. Build clamps each
 * input to zero or more and returns an immutable state record with range, step sizes, position and
 * visibility for a view to bind to.
 */
using System;

namespace Mivarel.Presentation;

public sealed record LegacyBoardHorizontalScrollBarState(
    double Minimum,
    double Maximum,
    double ViewportSize,
    double LargeChange,
    double SmallChange,
    double Value,
    bool IsVisible);

public static class LegacyBoardHorizontalScrollBarPresenter
{
    public static LegacyBoardHorizontalScrollBarState Build(
        double viewportWidth,
        double actualContentWidth,
        double configuredContentWidth,
        double horizontalOffset)
    {
        var viewport = Math.Max(0d, viewportWidth);
        // Example: viewport 500, actual 300 and configured 1200 give maximum 700, offset 900
        // clamps to 700, large change 400, and the bar is visible.
        var contentWidth = Math.Max(Math.Max(0d, actualContentWidth), Math.Max(0d, configuredContentWidth));
        var maximum = Math.Max(0d, contentWidth - viewport);
        var value = Math.Min(maximum, Math.Max(0d, horizontalOffset));
        return new LegacyBoardHorizontalScrollBarState(
            Minimum: 0d,
            Maximum: maximum,
            ViewportSize: viewport,
            LargeChange: Math.Max(24d, viewport * 0.8d),
            SmallChange: 48d,
            Value: value,
            IsVisible: maximum > 0d);
    }
}
