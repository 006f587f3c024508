namespace Mivarel.Presentation;

/// <summary>Prefers the fallback name when the primary name is blank and a fallback name is available.</summary>
public static class FundDetailLegacyBoardNamePresenter
{
    /// <summary>
    /// True only when the primary name is blank and the fallback has visible text.
    /// </summary>
    public static bool ShouldPreferFallback(string? name, string? fallbackName) =>
        string.IsNullOrWhiteSpace(name) && !string.IsNullOrWhiteSpace(fallbackName);
}
