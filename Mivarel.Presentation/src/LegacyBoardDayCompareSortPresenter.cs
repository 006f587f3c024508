/*
 * Orders board rows by the percentage parsed from each row's rise text, and always puts rows
 * flagged as not comparable after the comparable ones, in their incoming order. Callers keep their
 * own row type and pass a selector that projects each row to a LegacyBoardDayCompareSortRow; the
 * selector is called several times per row. Apply sorts ascending only for the FallOnly range and
 * otherwise returns a plain copy. SortByDayRisePercentDesc always sorts descending.
 */
using System.Globalization;

namespace Mivarel.Presentation;

public sealed record LegacyBoardDayCompareSortRow(string Code, string RisePctText, bool IsDayCompareSortable);

public sealed class LegacyBoardDayCompareSortPresenter
{
    public IReadOnlyList<T> Apply<T>(
        IReadOnlyList<T> rows,
        Func<T, LegacyBoardDayCompareSortRow> rowSelector,
        LegacyBoardRangeFilter range)
    {
        ArgumentNullException.ThrowIfNull(rows);
        ArgumentNullException.ThrowIfNull(rowSelector);
        // Any range other than FallOnly leaves the order untouched, but still returns a new array
        // rather than the caller's list.
        if (range != LegacyBoardRangeFilter.FallOnly)
        {
            return rows.ToArray();
        }

        var sortable = rows
            .Where(row => rowSelector(row).IsDayCompareSortable)
            .OrderBy(row => ParsePercentOrZero(rowSelector(row).RisePctText))
            .ThenBy(row => rowSelector(row).Code, StringComparer.OrdinalIgnoreCase)
            .ToArray();
        var unknown = rows
            .Where(row => !rowSelector(row).IsDayCompareSortable)
            .ToArray();
        // Rows that cannot be compared are appended in the same relative order they had in the
        // input.
        return sortable.Concat(unknown).ToArray();
    }

    public IReadOnlyList<T> SortByDayRisePercentDesc<T>(
        IReadOnlyList<T> rows,
        Func<T, LegacyBoardDayCompareSortRow> rowSelector)
    {
        ArgumentNullException.ThrowIfNull(rows);
        ArgumentNullException.ThrowIfNull(rowSelector);

        var sortable = rows
            .Where(row => rowSelector(row).IsDayCompareSortable)
            .OrderByDescending(row => ParsePercentOrZero(rowSelector(row).RisePctText))
            .ThenBy(row => rowSelector(row).Code, StringComparer.OrdinalIgnoreCase)
            .ToArray();
        var unknown = rows
            .Where(row => !rowSelector(row).IsDayCompareSortable)
            .ToArray();
        return sortable.Concat(unknown).ToArray();
    }

    private static decimal ParsePercentOrZero(string value)
    {
        // Text that does not parse sorts as zero, so a comparable row with blank text lands among
        // the 0% rows.
        return TryParsePercent(value, out var parsed)
            ? parsed
            : 0m;
    }

    private static bool TryParsePercent(string value, out decimal parsed)
    {
        parsed = 0m;
        if (string.IsNullOrWhiteSpace(value))
        {
            return false;
        }

        // Removes every percent sign and turns full-width plus and minus into ASCII, so "－2.15%"
        // becomes "-2.15" and parses as -2.15; thousands separators, exponents and spaces left
        // inside the text make parsing fail.
        return decimal.TryParse(
            value.Trim()
                .Replace("%", string.Empty, StringComparison.Ordinal)
                .Replace("＋", "+", StringComparison.Ordinal)
                .Replace("－", "-", StringComparison.Ordinal),
            NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
            CultureInfo.InvariantCulture,
            out parsed);
    }
}
