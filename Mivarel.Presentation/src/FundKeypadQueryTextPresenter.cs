namespace Mivarel.Presentation;

/// <summary>Query text normalization for keypad ViewModels.</summary>
public static class FundKeypadQueryTextPresenter
{
    /// <summary>
    /// Null and empty input both become an empty string. Other text is only trimmed, so a
    /// whitespace-only query also ends up empty.
    /// </summary>
    public static string Normalize(string? text)
        => string.IsNullOrEmpty(text) ? string.Empty : text.Trim();
}
