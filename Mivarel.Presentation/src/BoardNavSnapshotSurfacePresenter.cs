/*
 * Separates a repository read failure from an empty NAV board. The load-failed overlay shows only
 * when availability is RepositoryFailure and the trimmed hint equals the trimmed standard
 * read-failed text; any other hint, or none, leaves it off.
 */
using Mivarel.Application;

namespace Mivarel.Presentation;

/// <summary>UI: отличает системную ошибку чтения от пустого dataset.</summary>
public static class BoardNavSnapshotSurfacePresenter
{
    public static bool ShouldShowLoadFailedOverlay(NavBoardSnapshot snapshot)
    {
        ArgumentNullException.ThrowIfNull(snapshot);
        if (snapshot.Availability != NavBoardAvailability.RepositoryFailure)
            return false;

        var hint = snapshot.HintText?.Trim() ?? string.Empty;
        if (hint.Length == 0)
            return false;

        var readFailed = NavBoardCopyPresenter.NavReadFailed.Trim();
        return string.Equals(hint, readFailed, StringComparison.Ordinal);
    }

    public static string ResolveLoadFailedMessage(NavBoardSnapshot snapshot)
    {
        ArgumentNullException.ThrowIfNull(snapshot);
        var hint = snapshot.HintText?.Trim() ?? string.Empty;
        // A blank hint falls back to the untrimmed standard read-failed text.
        return hint.Length > 0
            ? hint
            : NavBoardCopyPresenter.NavReadFailed;
    }
}
