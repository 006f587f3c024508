/*
 * Decides when heavy board snapshot data may be dropped: only when the board surface is hidden and
 * latest rows, by-code entries or money rows exist.
 */
namespace Mivarel.Application.NavStore;

public static class NavBoardSnapshotIdleReleasePresenter
{
    public static bool ShouldReleaseHeavyPayload(bool boardSurfaceVisible, bool hasHeavyPayload)
    {
        return !boardSurfaceVisible && hasHeavyPayload;
    }

    public static bool HasHeavyLatestPayload(int rowCount, int byCodeCount)
    {
        return rowCount > 0 || byCodeCount > 0;
    }

    public static bool HasHeavyMoneyPayload(int rowCount)
    {
        return rowCount > 0;
    }
}
