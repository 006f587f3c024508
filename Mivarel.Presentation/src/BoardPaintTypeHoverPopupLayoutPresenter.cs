namespace Mivarel.Presentation;

/// <summary>
/// 盘面「类型」列 hover 气泡的几何（对齐 Web <c>BoardPaint.AlignedTypeHoverPopupLayerPaint</c>）：
/// <list type="bullet">
///   <item><c>LayoutBubble</c> → <see cref="Resolve"/>：根据鼠标本地坐标 + 浮层实测尺寸推导贴近鼠标右下方的 Left/Top，越出视口时 clamp 回边距之内。</item>
/// </list>
/// 仅承载纯算术与常量；视图端通过 presenter 拿到 <see cref="Placement"/>，自行写入 Canvas.SetLeft/SetTop，便于纯逻辑单测。
/// </summary>
public static class BoardPaintTypeHoverPopupLayoutPresenter
{
    public const double FontSize = 12.0;

    /// <summary>偏置 X 取鼠标向右 12 DIP 避免遮挡光标热区（Web <c>x + 12</c>）。</summary>
    public const double DefaultOffsetX = 12.0;

    /// <summary>偏置 Y 取鼠标向下 18 DIP（MAUI <c>y + 18</c>）。</summary>
    public const double DefaultOffsetY = 18.0;

    /// <summary>右/下边距 DIP。</summary>
    public const double EdgePadding = 2.0;

    public readonly record struct Placement(double Left, double Top);

    /// <summary>
    /// Every size is at least 1 before the edge tests, which keeps the clamp bounds non-negative.
    /// </summary>
    public static Placement Resolve(
        double anchorX,
        double anchorY,
        double bubbleWidth,
        double bubbleHeight,
        double viewportWidth,
        double viewportHeight,
        double offsetX = DefaultOffsetX,
        double offsetY = DefaultOffsetY,
        double edgePadding = EdgePadding)
    {
        var width = Math.Max(1.0, bubbleWidth);
        var height = Math.Max(1.0, bubbleHeight);
        var vpW = Math.Max(1.0, viewportWidth);
        var vpH = Math.Max(1.0, viewportHeight);

        var left = anchorX + offsetX;
        // When the bubble would cross the right edge it flips to the left of the anchor. Example:
        // anchor 290, width 50 and viewport 300 give a left of 228.
        if (left + width > vpW - edgePadding)
        {
            left = anchorX - offsetX - width;
        }

        // The clamp still applies after the flip: a bubble wider than the viewport pins to 0.
        left = Math.Clamp(left, 0, Math.Max(0, vpW - width - edgePadding));

        var top = anchorY + offsetY;
        // The same flip applies vertically: the bubble moves above the anchor by offsetY plus its
        // height.
        if (top + height > vpH - edgePadding)
        {
            top = anchorY - offsetY - height;
        }

        top = Math.Clamp(top, 0, Math.Max(0, vpH - height - edgePadding));

        return new Placement(left, top);
    }
}
