/*
 * Holds the size limits for the trend view's bottom info panel and right pane and clamps sizes to
 * them. It also tracks a drag: Begin records the pointer coordinate and starting size, DeltaFrom
 * gives the pointer offset, and ResolveNextSize turns that offset into a clamped size.
 */
namespace Mivarel.Presentation;

public static class FundDetailTrendPaneResizePresenter
{
    public const double DefaultBottomInfoMinHeight = 120;
    public const double DefaultBottomInfoMaxHeight = 320;
    public const double DefaultRightPaneMinWidth = 220;
    public const double DefaultRightPaneMaxWidth = 520;
    public const double DefaultApplyEpsilon = 0.5;
    public const double KeyboardStep = 8;
    public const double BottomResizeHitHeight = 20;

    public static double ClampBottomHeight(double height, double minHeight = DefaultBottomInfoMinHeight, double maxHeight = DefaultBottomInfoMaxHeight) =>
        Math.Clamp(height, minHeight, maxHeight);

    public static double ClampRightWidth(double width, double minWidth = DefaultRightPaneMinWidth, double maxWidth = DefaultRightPaneMaxWidth) =>
        Math.Clamp(width, minWidth, maxWidth);

    /// <summary>计算拖拽后的下一尺寸；UI 端用于幂等判断，避免无变化重复 apply。</summary>
    public static double ResolveNextSize(
        double startSize,
        double pointerDelta,
        double currentSize,
        double minSize,
        double maxSize,
        out bool unchanged,
        double epsilon = DefaultApplyEpsilon)
    {
        // The delta is subtracted, so a larger coordinate shrinks the pane; for example, start 200
        // with delta 30 gives 170 before clamping. unchanged is true when the result lies within
        // epsilon (default 0.5) of the current size.
        var next = Math.Clamp(startSize - pointerDelta, minSize, maxSize);
        unchanged = Math.Abs(next - currentSize) < epsilon;
        return next;
    }
}

/// <summary>拖拽流程状态（不依赖 UI 类型）。</summary>
public sealed class FundDetailTrendPaneResizeState
{
    public bool IsActive { get; private set; }

    public double StartCoord { get; private set; }

    public double StartSize { get; private set; }

    public void Begin(double startCoord, double startSize)
    {
        IsActive = true;
        StartCoord = startCoord;
        StartSize = startSize;
    }

    /// <summary>
    /// End only clears IsActive; the start values stay until the next Begin.
    /// </summary>
    public void End() => IsActive = false;

    public double DeltaFrom(double currentCoord) => currentCoord - StartCoord;
}
