/*
 * Gives header and body cells of the same column one shared alignment and maps it to a canvas
 * alignment name.
 */
namespace Mivarel.Presentation;

/// <summary>Одинаковое выравнивание header/body в таблице борда.</summary>
public static class BoardPaintCellAlignPresenter
{
    public enum Align
    {
        Left,
        Center,
        Right,
    }

    public static Align Resolve(string columnKey, bool numeric)
    {
        // The Name column is always left, even when numeric; listed, date and time keys are
        // centred, and only the remaining numeric columns go right.
        if (string.Equals(columnKey, "Name", StringComparison.Ordinal))
            return Align.Left;

        if (IsCenterAligned(columnKey))
            return Align.Center;

        return numeric ? Align.Right : Align.Left;
    }

    public static bool IsCenterAligned(string columnKey)
    {
        if (string.IsNullOrEmpty(columnKey))
            return false;

        if (columnKey is "No" or "Code" or "Type" or "Date" or "PrevDate")
            return true;

        // The check is case-insensitive, so "SettleDate" or "updatetime" is centred.
        return columnKey.Contains("Date", StringComparison.OrdinalIgnoreCase)
            || columnKey.Contains("Time", StringComparison.OrdinalIgnoreCase);
    }

    public static string ToCanvasAlignmentName(Align align) => align switch
    {
        Align.Center => "Center",
        Align.Right => "Right",
        _ => "Left",
    };
}
