/*
 * Gives the pick result table's minimum column widths: 160 for column index 2, the name column,
 * and 48 for every other index.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 挑选结果表列宽展示规则。
/// </summary>
public static class FundSmartPickColumnWidthPresenter
{
    public const int NameColumnIndex = 2;

    public const double ColumnMinWidthDefault = 48d;

    public const double ColumnMinWidthName = 160d;

    public static double MinWidthForColumn(int columnIndex)
    {
        return columnIndex == NameColumnIndex ? ColumnMinWidthName : ColumnMinWidthDefault;
    }
}
