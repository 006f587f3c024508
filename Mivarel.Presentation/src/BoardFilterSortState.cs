/*
 * Holds one board view's in-memory filter and its two optional sorts. Clear resets the filter to a
 * fresh default and drops both sorts, while ClearSorts leaves the filter alone.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 视图级筛选/排序内存态（sidecar + UI 快照；不含持久偏好）。
/// </summary>
public sealed class BoardFilterSortState
{
    public LegacyBoardRankSortState? RankSort { get; set; }

    public FundGuZhiBoardSortState? GuzhiSort { get; set; }

    public LegacyBoardFilter Filter { get; set; } = LegacyBoardFilterPresenter.BuildDefaultFilter();

    public bool HasRankSort => RankSort is not null;

    public bool HasGuzhiSort => GuzhiSort is not null;

    public void ClearSorts()
    {
        RankSort = null;
        GuzhiSort = null;
    }

    public void Clear()
    {
        Filter = LegacyBoardFilterPresenter.BuildDefaultFilter();
        ClearSorts();
    }
}
