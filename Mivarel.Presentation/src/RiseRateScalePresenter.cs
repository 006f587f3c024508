/*
 * Converts a backend rise rate, stored times one million, to percentage points; null stays null.
 */
namespace Mivarel.Presentation;

/// <summary>统一基金上涨概率展示：后端 riseRate 比例值 × 100 = 百分点。</summary>
public static class RiseRateScalePresenter
{
    /// <summary>riseRate ÷ 1,000,000；绝对值不超过 0.25 时视为比例，再 × 100。</summary>
    public static decimal? ScaleToPercent(long? riseRate)
    {
        if (riseRate is not { } raw)
            return null;

        var percent = raw / 1_000_000m;
        // Example: 150000 gives 0.15, which is within 0.25, so the result is 15. An input of
        // 500000 gives 0.5, which is returned unchanged.
        if (decimal.Abs(percent) <= 0.25m)
            percent *= 100m;

        return percent;
    }
}
