/*
 * Converts horizontal drag pixels into whole-bar shifts and carries the fractional remainder
 * between calls.
 */
namespace Mivarel.Presentation;

/// <summary>日 K 平移：拖拽位移按槽宽累积成整根步进（SDK DataCursor 前向 offset）。</summary>
public static class IndexMarketDailyPanPresenter
{
    public const double MinSlotWidth = 1e-6;

    public static bool TryConsumeShift(
        ref double remainder,
        double deltaX,
        double slotWidth,
        out int shiftBars)
    {
        var width = Math.Max(MinSlotWidth, slotWidth);
        // A drag with positive deltaX gives a negative shift. Slot 10 with deltaX -25 adds 2.5,
        // shifts 2 bars and keeps 0.5.
        remainder += -deltaX / width;
        shiftBars = (int)Math.Truncate(remainder);
        if (shiftBars == 0)
        {
            return false;
        }

        remainder -= shiftBars;
        return true;
    }
}
