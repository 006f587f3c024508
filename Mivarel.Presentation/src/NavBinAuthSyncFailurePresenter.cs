/*
 * Classifies a sync error message as an authentication failure.
 */
namespace Mivarel.Presentation;

public static class NavBinAuthSyncFailurePresenter
{
    /// <summary>
    /// Null or blank text is never a match; the codes match case-sensitively and the phrases ignore
    /// case.
    /// </summary>
    public static bool IsAuthFailure(string? errorMessage)
        => !string.IsNullOrWhiteSpace(errorMessage)
           && (errorMessage.Contains("403", StringComparison.Ordinal)
               || errorMessage.Contains("401", StringComparison.Ordinal)
               || errorMessage.Contains("Forbidden", StringComparison.OrdinalIgnoreCase)
               || errorMessage.Contains("Unauthorized", StringComparison.OrdinalIgnoreCase));
}
