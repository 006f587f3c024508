/*
 * Maps a column alignment to its name. Any value other than Left or Right, including unnamed enum
 * values, yields "Center".
 */
namespace Mivarel.Presentation;

public static class FundDetailTableAlignPresenter
{
    public static string ToTextAlignmentName(FundDetailTableColumnAlign align)
    {
        return align switch
        {
            FundDetailTableColumnAlign.Left => "Left",
            FundDetailTableColumnAlign.Right => "Right",
            _ => "Center"
        };
    }
}
