/*
 * Computes where the crosshair info box and the axis tags sit, and how wide the info box is.
 * ResolveHostOrigin moves the box between the right and left top corners depending on which half
 * of the canvas the crosshair is in. The axis-tag methods center a tag on the crosshair and clamp
 * it inside the axis. The width helpers add padding, border and slack to a content width and round
 * up, while MergeStickyWidth, PreferWider and MaxPreferWider keep a remembered width from
 * shrinking.
 */
namespace Mivarel.Presentation;

/// <summary>十字线信息框与指针 / 轴标签的 Presentation 布局。</summary>
public static class IndexMarketCrosshairTipLayoutPresenter
{
    /// <summary>横向贴边：左右边距。</summary>
    public const double TipSideMargin = 8;

    /// <summary>信息框与绘区边缘的保护间距（SDK clamp）。</summary>
    public const double TipEdgeClamp = 4;

    /// <summary>信息框顶部基准间距。</summary>
    public const double TipTop = 8;

    /// <summary>设计稿：四行 content 与 value 之间 10px（SDK 默认 8）。</summary>
    public const double DefaultValueMarginLeft = 10;

    public readonly record struct Placement(double Left, double Top);

    /// <summary>指针锚点的浮动气泡（走势图数据框）。</summary>
    public static Placement ResolvePointerBubbleOrigin(
        double anchorX,
        double anchorY,
        double bubbleWidth,
        double bubbleHeight,
        double leftPadding,
        double plotWidth,
        double topPadding,
        double plotHeight,
        double pointerOffset = 14,
        double edgePadding = 2)
    {
        // Delegates the whole placement to the fund trend hover bubble layout and keeps only its
        // left and top.
        var bubble = FundDetailTrendHoverBubbleLayoutPresenter.Resolve(
            anchorX,
            anchorY,
            bubbleWidth,
            bubbleHeight,
            leftPadding,
            plotWidth,
            topPadding,
            plotHeight,
            pointerOffset,
            edgePadding);
        return new Placement(bubble.Left, bubble.Top);
    }

    /// <summary>
    /// 右上角 info host：默认贴右角 margin 8；十字线过右半区时移到左侧并避让左上角按钮行（尊重 ReservedTopHeight）。
    /// </summary>
    public static Placement ResolveHostOrigin(
        double crosshairX,
        double tipWidth,
        double canvasWidth,
        double reservedTopLeftHeight = 0)
    {
        // Floors of 1 keep the half-width test and the placement usable when a width is zero or
        // not yet measured.
        var width = Math.Max(1, tipWidth);
        var canvas = Math.Max(1, canvasWidth);
        // A crosshair on the right half moves the box to the left corner. With canvas 800 and tip
        // 200, x 500 gives left 8, and x 300 gives left 800 - 200 - 8 = 592.
        var avoidTopLeft = crosshairX >= canvas * 0.5;
        var left = avoidTopLeft ? TipSideMargin : canvas - width - TipSideMargin;
        // Keeps at least 4 px from each edge. When the tip is wider than the canvas, the upper
        // bound collapses to 4, so left becomes 4 and the clamp range stays valid.
        left = Math.Clamp(left, TipEdgeClamp, Math.Max(TipEdgeClamp, canvas - width - TipEdgeClamp));

        var top = TipTop;
        // The reserved top-left height pushes the box down only when it has moved to the left
        // side; on the right it stays at TipTop.
        if (avoidTopLeft && reservedTopLeftHeight > 0)
        {
            top = TipTop + Math.Max(0, reservedTopLeftHeight);
        }

        return new Placement(left, top);
    }

    public static Placement ResolveAxisTagOrigin(double crosshairY, double tagWidth, double tagHeight, double axisWidth, double axisHeight, double rightPadding)
    {
        var th = Math.Max(0, tagHeight);
        var tw = Math.Max(0, tagWidth);
        // Centers the tag vertically on the crosshair and keeps it wholly inside the axis. A
        // crosshair Y of 5 with a tag height of 20 gives top 0 rather than -5.
        var top = Math.Clamp(crosshairY - (th * 0.5), 0, Math.Max(0, axisHeight - th));
        // Right-aligns the tag inside the axis, less rightPadding, and floors the result at 0 when
        // the tag is wider.
        return new Placement(Math.Max(0, axisWidth - tw - Math.Max(0, rightPadding)), top);
    }

    public static Placement ResolveXAxisTagOrigin(double crosshairX, double tagWidth, double tagHeight, double axisWidth, double axisHeight)
    {
        var tw = Math.Max(0, tagWidth);
        var th = Math.Max(0, tagHeight);
        // The horizontal counterpart centers the tag on the crosshair X. Top centers the tag
        // within the axis height.
        var left = Math.Clamp(crosshairX - (tw * 0.5), 0, Math.Max(0, axisWidth - tw));
        var top = Math.Clamp((axisHeight - th) * 0.5, 0, Math.Max(0, axisHeight - th));
        return new Placement(left, top);
    }

    /// <summary>
    /// 信息框外宽：复刻 SDK <c>_CalcMeasureOuterWidth</c>（header / label 真实像素 + value margin + padding + 余量）。
    /// </summary>
    public static double ResolveOuterWidth(
        double headerWidth,
        double labelWidth,
        double valueWidth,
        double valueMarginLeft,
        double paddingLeft,
        double paddingRight,
        double borderWidth,
        double widthSlack)
    {
        // The header and the label row compete for the content width, and the row is label plus
        // value margin plus value.
        var rowContent = Math.Max(0, labelWidth) + Math.Max(0, valueMarginLeft) + Math.Max(0, valueWidth);
        // Rounds up before and after adding chrome. Header 100.2 against a row of 95 gives 101;
        // adding padding 8 + 8 and border 1 gives 118, then slack is added as given.
        var content = Math.Ceiling(Math.Ceiling(Math.Max(Math.Max(0, headerWidth), rowContent))
            + Math.Max(0, paddingLeft)
            + Math.Max(0, paddingRight)
            + Math.Max(0, borderWidth));
        return content + Math.Max(0, widthSlack);
    }

    /// <summary>sticky 宽度：仅取更大值，避免同帧 header 尚未测量时被 label 窄宽挤压。</summary>
    public static double MergeStickyWidth(double stickyFixedWidth, double needed)
    {
        // A non-positive sticky width means none is recorded yet, so the new need is taken as is,
        // even when smaller.
        if (stickyFixedWidth <= 0)
        {
            return needed;
        }

        return Math.Max(stickyFixedWidth, needed);
    }

    /// <summary>SDK <c>_CalcOuterSize</c> 式：以 XAML 首测 Desired.Width 为内容宽度。</summary>
    public static double ResolveMeasuredOuterWidth(
        double contentDesiredWidth,
        double paddingLeft,
        double paddingRight,
        double borderLeft,
        double borderRight,
        double widthSlack)
    {
        // Only the content width and the chrome total are rounded up; slack is added afterwards
        // without rounding.
        var contentW = Math.Ceiling(Math.Max(0, contentDesiredWidth));
        var chromeW = contentW
            + Math.Max(0, paddingLeft)
            + Math.Max(0, paddingRight)
            + Math.Max(0, borderLeft)
            + Math.Max(0, borderRight);
        return Math.Ceiling(chromeW) + Math.Max(0, widthSlack);
    }

    /// <summary>
    /// Subtracts the same chrome as ResolveMeasuredOuterWidth, without rounding or slack, floored
    /// at 0.
    /// </summary>
    public static double ResolveInnerContentWidth(
        double tipWidth,
        double paddingLeft,
        double paddingRight,
        double borderLeft,
        double borderRight) =>
        Math.Max(0, tipWidth - Math.Max(0, paddingLeft) - Math.Max(0, paddingRight) - Math.Max(0, borderLeft) - Math.Max(0, borderRight));

    /// <summary>
    /// sticky 宽度单调增大：只增不减。
    /// </summary>
    public static double PreferWider(double a, double b) =>
        Math.Max(a, b);

    public static double MaxPreferWider(IEnumerable<double>? widths)
    {
        // Starting at 0 means null or empty input yields 0, and negative widths never win.
        var max = 0d;
        if (widths is null)
        {
            return max;
        }

        foreach (var width in widths)
        {
            max = PreferWider(max, width);
        }

        return max;
    }
}
