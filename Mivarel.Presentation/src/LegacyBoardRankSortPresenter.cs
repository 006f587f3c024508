/*
 * Sorts board rows by one rank column and derives the header label, status line and header icon
 * state for that sort. Apply projects each row through rowSelector and reads the rank text for the
 * chosen column. ParseRankNumber turns that text into a number using the digits before any slash.
 * Rows with a number are ordered in the chosen direction; the rest follow in input order. Toggle
 * moves the sort state on a header click, and the Build methods turn that state into text from
 * LegacyBoardRankSortCopyPresenter and an icon glyph with opacity.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 排名排序 Presenter。
///
/// 这一层只接收历史排名文本和当前表头状态，负责把 ViewModel 中原本分散的解析、
/// 排序、文案和视觉状态计算迁出来，目标保持 legacy 的行为而不是重做业务规则。
///</summary>
public sealed class LegacyBoardRankSortPresenter
{
    /// <summary>
    /// Always returns a new array. rowSelector runs several times per row, in both filters and both
    /// sort keys, so it must return the same data each time or a row could land in both groups or
    /// in neither.
    /// </summary>
    public IReadOnlyList<T> Apply<T>(IReadOnlyList<T> rows, Func<T, LegacyBoardRankSortRow> rowSelector, LegacyBoardRankSortState? state)
    {
        ArgumentNullException.ThrowIfNull(rows);
        ArgumentNullException.ThrowIfNull(rowSelector);

        if (state is null)
        {
            // With no sort state, the rows are copied in input order.
            return rows.ToArray();
        }

        // Both queries are lazy and are only run by the ToArray call at the end.
        var rankedRows = rows.Where(row => ResolveRank(rowSelector(row), state.Column) is not null);
        var unrankedRows = rows.Where(row => ResolveRank(rowSelector(row), state.Column) is null);

        // For ranks "15/120", "3/120" and "---", descending gives 15, 3 and then the "---" row,
        // and ascending gives 3, 15 and then the "---" row. Equal ranks are ordered by Code,
        // ignoring case.
        var orderedRows = state.Direction == LegacyBoardRankSortDirection.Descending
            ? rankedRows
                .OrderByDescending(row => ResolveRank(rowSelector(row), state.Column) ?? int.MinValue)
                .ThenBy(row => rowSelector(row).Code, StringComparer.OrdinalIgnoreCase)
            : rankedRows
                .OrderBy(row => ResolveRank(rowSelector(row), state.Column) ?? int.MaxValue)
                .ThenBy(row => rowSelector(row).Code, StringComparer.OrdinalIgnoreCase);

        // Unranked rows go last in both directions and keep their input order.
        return orderedRows.Concat(unrankedRows).ToArray();
    }

    /// <summary>
    /// With no state or a different column, the result is that column sorted descending. The same
    /// column flips Descending to Ascending and back. Toggle never returns null, so a click cannot
    /// turn sorting off.
    /// </summary>
    public static LegacyBoardRankSortState Toggle(LegacyBoardRankSortState? current, LegacyBoardRankColumn clickedColumn)
    {
        if (current is null || current.Column != clickedColumn)
        {
            return new LegacyBoardRankSortState(clickedColumn, LegacyBoardRankSortDirection.Descending);
        }

        var newDirection = current.Direction == LegacyBoardRankSortDirection.Descending
            ? LegacyBoardRankSortDirection.Ascending
            : LegacyBoardRankSortDirection.Descending;

        // The with expression copies the record, so the caller's state stays unchanged and Column
        // is kept.
        return current with { Direction = newDirection };
    }

    /// <summary>
    /// Examples: " 12/345 " gives 12, "7" gives 7, "/5" gives null (empty prefix), "abc" gives
    /// null, and a number too large for int gives null because TryParse fails.
    /// </summary>
    public static int? ParseRankNumber(string? rankText)
    {
        if (string.IsNullOrWhiteSpace(rankText))
        {
            return null;
        }

        var normalized = rankText.Trim();
        // "---" is the text ResolveRank uses for unmatched columns, so those always read as
        // unranked.
        if (normalized == "---")
        {
            return null;
        }

        // Only the text before the first slash is parsed; anything after it is ignored.
        var slashIndex = normalized.IndexOf('/', StringComparison.Ordinal);
        var prefix = slashIndex >= 0 ? normalized[..slashIndex] : normalized;
        return int.TryParse(prefix, NumberStyles.Integer, CultureInfo.InvariantCulture, out var rank) ? rank : null;
    }

    /// <summary>
    /// The result is the column label and direction word joined by the copy presenter's status
    /// template.
    /// </summary>
    public static string BuildStatusText(LegacyBoardRankSortState? state)
    {
        if (state is null)
        {
            return LegacyBoardRankSortCopyPresenter.SortDisabled;
        }

        var orderText = state.Direction == LegacyBoardRankSortDirection.Descending
            ? LegacyBoardRankSortCopyPresenter.Descending
            : LegacyBoardRankSortCopyPresenter.Ascending;

        var columnText = BuildColumnLabel(state.Column);
        return LegacyBoardRankSortCopyPresenter.FormatSortStatus(columnText, orderText);
    }

    /// <summary>
    /// Twenty-two columns map to their own labels; any other value gets the generic rank label.
    /// </summary>
    public static string BuildColumnLabel(LegacyBoardRankColumn column) =>
        column switch
        {
            LegacyBoardRankColumn.DayTypeRank => LegacyBoardRankSortCopyPresenter.DayTypeRank,
            LegacyBoardRankColumn.DayAllRank => LegacyBoardRankSortCopyPresenter.DayAllRank,
            LegacyBoardRankColumn.WeekTypeRank => LegacyBoardRankSortCopyPresenter.WeekTypeRank,
            LegacyBoardRankColumn.WeekAllRank => LegacyBoardRankSortCopyPresenter.WeekAllRank,
            LegacyBoardRankColumn.MonthTypeRank => LegacyBoardRankSortCopyPresenter.MonthTypeRank,
            LegacyBoardRankColumn.MonthAllRank => LegacyBoardRankSortCopyPresenter.MonthAllRank,
            LegacyBoardRankColumn.QuarterTypeRank => LegacyBoardRankSortCopyPresenter.QuarterTypeRank,
            LegacyBoardRankColumn.QuarterAllRank => LegacyBoardRankSortCopyPresenter.QuarterAllRank,
            LegacyBoardRankColumn.HalfYearTypeRank => LegacyBoardRankSortCopyPresenter.HalfYearTypeRank,
            LegacyBoardRankColumn.HalfYearAllRank => LegacyBoardRankSortCopyPresenter.HalfYearAllRank,
            LegacyBoardRankColumn.YearTypeRank => LegacyBoardRankSortCopyPresenter.YearTypeRank,
            LegacyBoardRankColumn.YearAllRank => LegacyBoardRankSortCopyPresenter.YearAllRank,
            LegacyBoardRankColumn.ThisYearTypeRank => LegacyBoardRankSortCopyPresenter.ThisYearTypeRank,
            LegacyBoardRankColumn.ThisYearAllRank => LegacyBoardRankSortCopyPresenter.ThisYearAllRank,
            LegacyBoardRankColumn.TwoYearTypeRank => LegacyBoardRankSortCopyPresenter.TwoYearTypeRank,
            LegacyBoardRankColumn.TwoYearAllRank => LegacyBoardRankSortCopyPresenter.TwoYearAllRank,
            LegacyBoardRankColumn.ThreeYearTypeRank => LegacyBoardRankSortCopyPresenter.ThreeYearTypeRank,
            LegacyBoardRankColumn.ThreeYearAllRank => LegacyBoardRankSortCopyPresenter.ThreeYearAllRank,
            LegacyBoardRankColumn.FiveYearTypeRank => LegacyBoardRankSortCopyPresenter.FiveYearTypeRank,
            LegacyBoardRankColumn.FiveYearAllRank => LegacyBoardRankSortCopyPresenter.FiveYearAllRank,
            LegacyBoardRankColumn.SinceInceptionTypeRank => LegacyBoardRankSortCopyPresenter.SinceInceptionTypeRank,
            LegacyBoardRankColumn.SinceInceptionAllRank => LegacyBoardRankSortCopyPresenter.SinceInceptionAllRank,
            _ => LegacyBoardRankSortCopyPresenter.RankFallback
        };

    /// <summary>
    /// Headers that are not being sorted get one glyph at 0.55 opacity. The sorted header gets a
    /// direction-specific glyph at 0.95 opacity, so it stands out.
    /// </summary>
    public static LegacyBoardRankSortIconState BuildIconState(LegacyBoardRankSortState? current, LegacyBoardRankColumn column)
    {
        if (current is null || current.Column != column)
        {
            return new LegacyBoardRankSortIconState("\uE8CB", 0.55d);
        }

        var glyph = current.Direction == LegacyBoardRankSortDirection.Descending ? "\uE70E" : "\uE70D";
        return new LegacyBoardRankSortIconState(glyph, 0.95d);
    }

    /// <summary>
    /// An unlisted column resolves to "---" and so to null for every row. Apply then puts all rows
    /// in the unranked group in input order.
    /// </summary>
    private static int? ResolveRank(LegacyBoardRankSortRow row, LegacyBoardRankColumn column) =>
        ParseRankNumber(column switch
        {
            LegacyBoardRankColumn.DayTypeRank => row.DayTypeRank,
            LegacyBoardRankColumn.DayAllRank => row.DayAllRank,
            LegacyBoardRankColumn.WeekTypeRank => row.WeekTypeRank,
            LegacyBoardRankColumn.WeekAllRank => row.WeekAllRank,
            LegacyBoardRankColumn.MonthTypeRank => row.MonthTypeRank,
            LegacyBoardRankColumn.MonthAllRank => row.MonthAllRank,
            LegacyBoardRankColumn.QuarterTypeRank => row.QuarterTypeRank,
            LegacyBoardRankColumn.QuarterAllRank => row.QuarterAllRank,
            LegacyBoardRankColumn.HalfYearTypeRank => row.HalfYearTypeRank,
            LegacyBoardRankColumn.HalfYearAllRank => row.HalfYearAllRank,
            LegacyBoardRankColumn.YearTypeRank => row.YearTypeRank,
            LegacyBoardRankColumn.YearAllRank => row.YearAllRank,
            LegacyBoardRankColumn.ThisYearTypeRank => row.ThisYearTypeRank,
            LegacyBoardRankColumn.ThisYearAllRank => row.ThisYearAllRank,
            LegacyBoardRankColumn.TwoYearTypeRank => row.TwoYearTypeRank,
            LegacyBoardRankColumn.TwoYearAllRank => row.TwoYearAllRank,
            LegacyBoardRankColumn.ThreeYearTypeRank => row.ThreeYearTypeRank,
            LegacyBoardRankColumn.ThreeYearAllRank => row.ThreeYearAllRank,
            LegacyBoardRankColumn.FiveYearTypeRank => row.FiveYearTypeRank,
            LegacyBoardRankColumn.FiveYearAllRank => row.FiveYearAllRank,
            LegacyBoardRankColumn.SinceInceptionTypeRank => row.SinceInceptionTypeRank,
            LegacyBoardRankColumn.SinceInceptionAllRank => row.SinceInceptionAllRank,
            _ => "---"
        });
}

/// <summary>
/// A click on a rank header turns this state into the next one through Toggle, and Apply,
/// BuildStatusText and BuildIconState all read it.
/// </summary>
public sealed record LegacyBoardRankSortState(LegacyBoardRankColumn Column, LegacyBoardRankSortDirection Direction);

/// <summary>
/// BuildIconState produces this for a single header.
/// </summary>
public sealed record LegacyBoardRankSortIconState(string Glyph, double Opacity);
