namespace Mivarel.Presentation;

/// <summary>
/// Pure policy for view/history tab signals and local+remote decision merge.
/// Does not perform IO or UI updates.
/// </summary>
public static class FundDetailTrendLoadOrchestrationPresenter
{
    /// <summary>
    /// True when the async tab callback should apply: version and code unchanged and user still on 历史净值.
    /// </summary>
    public static bool DecideViewTabHistoryLoadCurrent(bool versionMatches, bool isHistoryNavTab, bool fundCodeMatches)
        => versionMatches && isHistoryNavTab && fundCodeMatches;

    /// <summary>
    /// Local preload enrich: history hole and daily tail rows; merge dirty flag.
    /// </summary>
    public static FundDetailTrendLocalEnrichMergePlan DecideLocalEnrichMerge(
        bool holeFetched,
        int holeRowCount,
        int tailRowCount)
    {
        // A hole only counts if it was fetched and returned rows. The tail needs rows only, and
        // either one marks the merge dirty.
        var holeOk = holeFetched && holeRowCount > 0;
        var tailOk = tailRowCount > 0;
        var dirty = holeOk || tailOk;
        return new FundDetailTrendLocalEnrichMergePlan(
            MergeHoleRows: holeOk,
            MergeTailRows: tailOk,
            RemoteFetched: dirty);
    }

    /// <summary>
    /// After remote history load completes: apply rows or mark failure path.
    /// </summary>
    public static FundDetailTrendHistoryLoadResultAction DecideHistoryLoadResultAction(
        int rowCount,
        bool remoteFetched)
    {
        // Fewer than two rows cannot draw a line. This counts as a failure only when no remote
        // fetch succeeded; a fetched result with 0 or 1 rows is still applied.
        if (rowCount < 2 && !remoteFetched)
        {
            return FundDetailTrendHistoryLoadResultAction.MarkFailure;
        }

        return FundDetailTrendHistoryLoadResultAction.ApplyRows;
    }
}
