/*
 * Blank or null configuration falls back to the default URL. A trimmed value that
 * NavLatestLocalOverridePresenter reports as local-only yields an empty string, and any other
 * value is returned trimmed.
 */
namespace Mivarel.Presentation;

/// <summary>Resolves remote CDN latest.json URL; FromLocalFile sentinel disables remote fetch.</summary>
public static class CdnLatestUrlPresenter
{
    public static string Resolve(string? configured, string defaultUrl)
    {
        var trimmed = (configured ?? string.Empty).Trim();
        if (trimmed.Length == 0)
        {
            return defaultUrl;
        }

        if (NavLatestLocalOverridePresenter.IsLocalOnly(trimmed))
        {
            return string.Empty;
        }

        return trimmed;
    }
}
