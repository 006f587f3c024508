namespace Mivarel.Presentation;

/// <summary>
/// 排名列的排序方向。
/// </summary>
public enum LegacyBoardRankSortDirection
{
    Descending,
    Ascending
}
