/*
 * Formats deferred-apply diagnostic lines as key=value pairs for surface, lane and generation,
 * under invariant culture. The fail line appends the exception type and message, and the fallback
 * line adds a fixed enqueue-failed marker.
 */
using System.Globalization;

namespace Mivarel.Presentation;

public static class DeferredApplyDiagLogPresenter
{
    /// <summary>
    /// Produces exactly the same text as BuildDoneLog, so the string alone does not show whether
    /// the apply was skipped or done.
    /// </summary>
    public static string BuildSkipLog(string surface, string lane, long generation)
    {
        return string.Create(
            CultureInfo.InvariantCulture,
            $"surface={surface} lane={lane} gen={generation}");
    }

    public static string BuildDoneLog(string surface, string lane, long generation)
    {
        return string.Create(
            CultureInfo.InvariantCulture,
            $"surface={surface} lane={lane} gen={generation}");
    }

    public static string BuildFailLog(string surface, string lane, long generation, string exceptionType, string message)
    {
        return string.Create(
            CultureInfo.InvariantCulture,
            $"surface={surface} lane={lane} gen={generation} {exceptionType}: {message}");
    }

    public static string BuildEnqueueFailedFallbackSyncLog(string surface, string lane)
    {
        return string.Create(
            CultureInfo.InvariantCulture,
            $"surface={surface} lane={lane} enqueue-failed fallback-sync");
    }
}
