/*
 * Checks whether two column lists have the same Ids in the same order, compared ordinally;
 * HeaderText, Width and the other fields are ignored.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 列定义同序同 Id 判定（持仓季报等可复用）。
/// </summary>
public static class SeasonReportColumnIdsPresenter
{
    public static bool SameIds(
        IReadOnlyList<SeasonReportColumnDef> left,
        IReadOnlyList<SeasonReportColumnDef> right)
    {
        if (left.Count != right.Count)
            return false;

        for (var i = 0; i < left.Count; i++)
        {
            if (!string.Equals(left[i].Id, right[i].Id, StringComparison.Ordinal))
                return false;
        }

        return true;
    }
}
