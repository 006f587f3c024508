/*
 * Reports whether a rating universe uses strategy chips: true only for "Q" or "S" in any letter
 * case, and false for null or any other value.
 */
namespace Mivarel.Presentation;

/// <summary>评级 universe 与策略 chip 可见性（纯逻辑，可单测）。</summary>
public static class FundRatingUniversePresenter
{
    public static bool UsesStrategyChips(string universe) =>
        string.Equals(universe, "Q", StringComparison.OrdinalIgnoreCase) ||
        string.Equals(universe, "S", StringComparison.OrdinalIgnoreCase);
}
