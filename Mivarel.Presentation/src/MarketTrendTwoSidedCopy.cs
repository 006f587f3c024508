namespace Mivarel.Presentation;

/// <summary>Two-sided projection — do not strip short-side / bottom-fishing language.</summary>
public static class MarketTrendTwoSidedCopy
{
    /// <summary>
    /// Keeps the same signature as the long-only version but only maps null to empty.
    /// </summary>
    public static string Sanitize(string? text) => text ?? string.Empty;
}
