/*
 * Stops crosshair redraws during right-button gestures. ShouldUpdateOnPointerMove is the negation
 * of IsRightButtonGestureActive, so it is false while a right press is pending with the pointer
 * down or a right-edge range drag runs.
 */
namespace Mivarel.Presentation;

/// <summary>十字线：右键拖动时跳过 PointerMoved 重绘，避免与 RightPan 叠刷。</summary>
public static class IndexMarketCrosshairPointerPolicy
{
    public const double DefaultDragThresholdPx = 4;

    /// <summary>右键移动超过阈值后切换为平移手势。</summary>
    public static bool ExceedsDragThreshold(double dx, double dy, double thresholdPx = DefaultDragThresholdPx)
    {
        // Either axis alone can trip it, and the test is strict: moving exactly 4 px stays under
        // the default threshold.
        return Math.Abs(dx) > thresholdPx || Math.Abs(dy) > thresholdPx;
    }

    /// <summary>
    /// 右键 / 右缘缩放相关移动：pointerDown 或待定右按钮，或右缘缩放进行中。
    /// </summary>
    public static bool IsRightButtonGestureActive(
        bool pointerDown,
        bool pendingRightPointer,
        bool rightRangeDragging)
    {
        return (pointerDown && pendingRightPointer) || rightRangeDragging;
    }

    /// <summary>
    /// 右键拖动时忽略 PointerMoved 的十字线刷新。
    /// </summary>
    public static bool ShouldUpdateOnPointerMove(
        bool pointerDown,
        bool pendingRightPointer,
        bool rightRangeDragging)
    {
        return !IsRightButtonGestureActive(pointerDown, pendingRightPointer, rightRangeDragging);
    }
}
