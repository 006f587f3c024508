/*
 * Resolves a fund's daily rise rate and rise value as scaled integers, using a supplied value when
 * present and otherwise deriving one from the current and previous unit NAV. Rise rates are
 * percentages times 10⁶, and each rate path ends in ScaleOrNull.
 */
namespace Mivarel.Domain.NavStore;

/// <summary>业务约定：<c>riseRate</c> 存 <b>百分数 × 10⁶</b>（NAV<c>× 10⁶</c> 存储口径下）。</summary>
public static class FundDayRiseRateResolver
{
    public static long? ResolveScaled(long? riseRateScaled, long? unitScaled, long? prevUnitScaled)
    {
        if (riseRateScaled.HasValue)
            return riseRateScaled;
        return DeriveScaledFromNavDiff(unitScaled, prevUnitScaled);
    }

    public static long? ResolveScaledFromRzfFraction(decimal? rzfFraction, long? unitScaled, long? prevUnitScaled)
    {
        // A fraction such as 0.0123 becomes 1.23 percent, then 1,230,000.
        if (rzfFraction is { } f)
            return ScaleOrNull(f * 100);
        return DeriveScaledFromNavDiff(unitScaled, prevUnitScaled);
    }

    public static long? DeriveScaledFromNavDiff(long? unitScaled, long? prevUnitScaled)
    {
        // A zero previous NAV returns null so the division below never runs.
        if (unitScaled is null || prevUnitScaled is null || prevUnitScaled == 0)
            return null;
        // Example: unit 1,050,000 and previous 1,000,000 give 50,000 × 100 / 1,000,000 = 5
        // percent, stored as 5,000,000.
        return ScaleOrNull((decimal)(unitScaled.Value - prevUnitScaled.Value) * 100 / prevUnitScaled.Value);
    }

    public static long? ResolveRiseValue(long? riseValueScaled, long? unitScaled, long? prevUnitScaled)
    {
        if (riseValueScaled.HasValue)
            return riseValueScaled;
        if (unitScaled is null || prevUnitScaled is null)
            return null;
        // The difference stays in the NAV storage scale, not as a percentage.
        return unitScaled.Value - prevUnitScaled.Value;
    }

    private static long? ScaleOrNull(decimal value)
    {
        // Halves round away from zero, so 0.5 after scaling becomes 1.
        return (long)Math.Round(value * 1_000_000m, MidpointRounding.AwayFromZero);
    }
}
