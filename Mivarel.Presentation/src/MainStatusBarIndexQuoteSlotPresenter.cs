/*
 * Sets the sizing rules for index-quote slots in the status bar: how many slots to show, when and
 * how far to grow the existing set, and the scaled minimum widths of the last-price and change
 * columns. Visible and grown counts are capped at MaxSlots.
 */
using System;

namespace Mivarel.Presentation;

public static class MainStatusBarIndexQuoteSlotPresenter
{
    public const int MaxSlots = 8;
    public const double HostSlotSpacing = 10;
    public const double NameToLastSpacing = 8;
    public const double SlotInnerSpacing = 0;
    public const double SlotHorizontalPadding = 2;
    public const double SlotHorizontalPaddingTotal = 4;
    public const double LastWidthBase = 52;
    public const double ChangeWidthBase = 48;

    public static double ResolveNameTrailingMargin() =>
        Math.Max(0, NameToLastSpacing);

    public static int ResolveVisibleCount(int incomingCount)
    {
        // Zero or negative counts show nothing; for example, 12 incoming quotes give 8 visible.
        if (incomingCount <= 0)
            return 0;

        return Math.Min(incomingCount, MaxSlots);
    }

    public static bool ShouldGrowSlots(int existingSlotCount, int visibleCount) =>
        visibleCount > existingSlotCount && existingSlotCount < MaxSlots;

    public static int ResolveGrowTo(int existingSlotCount, int visibleCount)
    {
        var target = Math.Min(visibleCount, MaxSlots);
        // The count never shrinks: with 5 existing and 3 visible, the result stays 5.
        return Math.Max(existingSlotCount, target);
    }

    public static double ResolveLastWidth(double scale) =>
        ScaleWidth(LastWidthBase, scale);

    public static double ResolveChangeWidth(double scale) =>
        ScaleWidth(ChangeWidthBase, scale);

    public static double ResolveNumericClusterMinWidth(double scale)
    {
        var last = ResolveLastWidth(scale);
        var change = ResolveChangeWidth(scale);
        // Example: scale 1.5 gives 78 + 72 + 0 + 4 = 154.
        return last + change + SlotInnerSpacing + SlotHorizontalPaddingTotal;
    }

    private static double ScaleWidth(double baseWidth, double scale)
    {
        // A zero or negative scale is treated as 1, so widths never collapse to zero or go
        // negative.
        var factor = scale > 0 ? scale : 1;
        return baseWidth * factor;
    }
}
