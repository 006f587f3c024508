/*
 * Says to keep showing the current snapshot when a new one has no items and the current one has
 * some.
 */
namespace Mivarel.Presentation;

public static class FundGuZhiEmptySnapshotKeepPresenter
{
    public static bool ShouldKeepExisting(int candidateItemCount, int existingItemCount)
    {
        return candidateItemCount <= 0 && existingItemCount > 0;
    }
}
