/*
 * Computes chip and event-tag positions in plot coordinates without drawing anything. Both chip
 * methods derive a right boundary from the plot width minus the reserved empty slots and an edge
 * pad, with a floor of 96. ResolveChip repeats ResolveMaxChipWidth's arithmetic inline, so the two
 * must change together.
 */
using System;

namespace Mivarel.Presentation;

/// <summary>
/// 结构信号芯片布局纯计算：芯片放在右留白区内，并尽量不压住最后一根 K 线。
/// </summary>
public static class IndexMarketStructureChipLayoutPresenter
{
    public const double MinChipWidth = 48;
    public const double MinChipHeight = 18;
    public const double ChipTop = 8;
    public const double EdgePad = 6;

    /// <summary>
    /// 芯片最大宽度：右留白左界减去边距，不小于最小宽度。
    /// </summary>
    /// <param name="plotWidth">绘图区宽度</param>
    /// <param name="slotWidth">K 线槽位宽度</param>
    /// <param name="rightEmptySlots">右侧留白根数</param>
    public static double ResolveMaxChipWidth(double plotWidth, double slotWidth, int rightEmptySlots = IndexMarketDailyViewport.DailyRightEmptySlots)
    {
        // Example: plot width 800, slot width 10 and five empty slots give reserved 50, a boundary
        // of 744 and a maximum width of 732.
        double reserved = Math.Max(0, rightEmptySlots * slotWidth);
        double rightReserveLeft = Math.Max(96, plotWidth - reserved - EdgePad);
        return Math.Max(MinChipWidth, rightReserveLeft - 12);
    }

    public static IndexMarketStructureChipLayout ResolveChip(
        double plotWidth,
        double plotHeight,
        double slotWidth,
        double measuredChipWidth,
        double measuredChipHeight,
        double lastCandleCenterX,
        double lastCandleBodyWidth,
        int rightEmptySlots = IndexMarketDailyViewport.DailyRightEmptySlots)
    {
        double reserved = Math.Max(0, rightEmptySlots * slotWidth);
        double rightReserveLeft = Math.Max(96, plotWidth - reserved - EdgePad);
        double maxChip = Math.Max(MinChipWidth, rightReserveLeft - 12);
        double chipW = Math.Max(MinChipWidth, Math.Min(maxChip, measuredChipWidth));
        double chipH = Math.Max(MinChipHeight, measuredChipHeight);

        // A chip that cannot fit with 4 pixels of slack is returned hidden, with left set to 0.
        if (chipH + 4 > plotHeight)
            return new IndexMarketStructureChipLayout(false, 0, ChipTop, chipW, chipH, rightReserveLeft, maxChip);

        double lastCandleRightEdge = lastCandleCenterX + lastCandleBodyWidth * 0.5;
        double left = Math.Max(4, rightReserveLeft - chipW - EdgePad);
        double minLeft = lastCandleRightEdge + EdgePad;
        // The chip normally ends EdgePad left of the boundary. It shifts right only to clear the
        // last candle, and only if it still fits. Example: boundary 744 and width 90 give left
        // 648. A candle centre of 640 with body 8 gives minLeft 650, and 650 + 90 = 740 ≤ 744, so
        // left becomes 650.
        if (left < minLeft && minLeft + chipW <= rightReserveLeft)
            left = minLeft;

        return new IndexMarketStructureChipLayout(true, left, ChipTop, chipW, chipH, rightReserveLeft, maxChip);
    }

    /// <summary>事件标签左上角：水平以 centerX 居中并限制在绘图区内，垂直贴底。</summary>
    public static (double originX, double originY) ResolveEventTagOrigin(double centerX, double tagWidth, double tagHeight, double plotWidth, double plotHeight)
    {
        // The upper bound has a floor of 2 because Math.Clamp throws when min exceeds max, which
        // happens when the tag is wider than the plot.
        double originX = Math.Clamp(centerX - tagWidth * 0.5, 2, Math.Max(2, plotWidth - tagWidth - 2));
        double originY = Math.Max(2, plotHeight - tagHeight - 4);
        return (originX, originY);
    }
}
