/*
 * Sets how many board rows get the compare merge eagerly and whether later rows still await it.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 榜单 compare 合并惰性 refine：非视口首屏。
/// </summary>
public static class BoardCompareLazyMergePresenter
{
    public const int DefaultEagerTake = 200;

    public static int ResolveEagerTake(int rowCount, int maxEager = DefaultEagerTake)
        => FundSeasonListViewportPresenter.ResolveVisibleCandidateTake(rowCount, maxEager);

    /// <summary>
    /// True only when the merge ran but covered just the eager rows.
    /// </summary>
    public static bool HasPendingDeferral(bool compareMerged, bool eagerOnly)
        => compareMerged && eagerOnly;
}
