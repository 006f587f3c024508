/*
 * Sorts fund valuation board rows by one of two numeric columns and works out the header glyph,
 * icon opacity and status text for the current sort. Callers map each row to a
 * FundGuZhiBoardSortRow through a selector, so Apply can sort any row type without knowing its
 * shape. Toggle produces the next state when a header is clicked, and ResolveColumn turns a column
 * id string into the enum it needs. Each method treats a null state as Default, and NormalizeOrder
 * reads every order string other than "asc" as descending.
 */
using System.Collections.Generic;
using System.Linq;

namespace Mivarel.Presentation;

public sealed record FundGuZhiBoardSortState(
    FundGuZhiBoardSortColumn Column,
    string Order
);

public sealed record FundGuZhiBoardSortRow(
    string Code,
    decimal? EstimatedChangePctSortKey,
    decimal? DeviationPctSortKey
);

public sealed class FundGuZhiBoardSortPresenter
{
    public const string GlyphInactive = "\uE8CB";
    public const string GlyphAsc = "\uE70E";
    public const string GlyphDesc = "\uE70D";
    public static readonly FundGuZhiBoardSortState Default = new(
        FundGuZhiBoardSortColumn.EstChangePct,
        "desc");
    public const string ColumnIdEstChangePct = "estChangePct";
    public const string ColumnIdDeviation = "deviation";

    /// <summary>
    /// Rows whose key for the chosen column is null go after every row with a value and keep their
    /// input order. The rows with values are sorted by key, and ties are broken by Code ignoring
    /// case. For example, descending keys 1.2, null and 3.4 come out as 3.4, 1.2, null. The
    /// selector runs several times per row, because both Where filters and each ordering key call
    /// it again.
    /// </summary>
    public IReadOnlyList<T> Apply<T>(
        IReadOnlyList<T> rows,
        Func<T, FundGuZhiBoardSortRow> rowSelector,
        FundGuZhiBoardSortState state)
    {
        ArgumentNullException.ThrowIfNull(rows);
        ArgumentNullException.ThrowIfNull(rowSelector);

        var effective = state ?? Default;
        var desc = NormalizeOrder(effective.Order) == "desc";

        var validRows = rows.Where(row => ResolveSortKey(rowSelector(row), effective.Column).HasValue);
        var invalidRows = rows.Where(row => !ResolveSortKey(rowSelector(row), effective.Column).HasValue);

        var ordered = desc
            ? validRows
                .OrderByDescending(row => ResolveSortKey(rowSelector(row), effective.Column)!.Value)
                .ThenBy(row => rowSelector(row).Code, StringComparer.OrdinalIgnoreCase)
            : validRows
                .OrderBy(row => ResolveSortKey(rowSelector(row), effective.Column)!.Value)
                .ThenBy(row => rowSelector(row).Code, StringComparer.OrdinalIgnoreCase);

        // ToArray runs the lazy queries once and returns a snapshot that later changes to rows
        // will not alter.
        return ordered.Concat(invalidRows).ToArray();
    }

    /// <summary>
    /// Choosing a new column, or having no state, always starts descending. Clicking the same
    /// column again flips the order, and an unrecognised order counts as "desc", so it becomes
    /// "asc".
    /// </summary>
    public static FundGuZhiBoardSortState Toggle(
        FundGuZhiBoardSortState? current,
        FundGuZhiBoardSortColumn column)
    {
        if (current is null || current.Column != column)
        {
            return new FundGuZhiBoardSortState(column, "desc");
        }

        var order = NormalizeOrder(current.Order);
        return current with
        {
            Order = order == "desc" ? "asc" : "desc"
        };
    }

    /// <summary>
    /// Ids must match exactly, including case. Null or unknown ids give null, so callers can skip
    /// the click.
    /// </summary>
    public static FundGuZhiBoardSortColumn? ResolveColumn(string? columnId)
    {
        return columnId switch
        {
            ColumnIdEstChangePct => FundGuZhiBoardSortColumn.EstChangePct,
            ColumnIdDeviation => FundGuZhiBoardSortColumn.Deviation,
            _ => null
        };
    }

    /// <summary>
    /// When state is null, Default makes the estimated change column show the descending glyph and
    /// every other column show the inactive glyph.
    /// </summary>
    public static string ResolveGlyph(FundGuZhiBoardSortState? state, FundGuZhiBoardSortColumn column)
    {
        var current = state ?? Default;
        if (current.Column != column)
        {
            return GlyphInactive;
        }

        return NormalizeOrder(current.Order) == "asc"
            ? GlyphAsc
            : GlyphDesc;
    }

    /// <summary>
    /// The active column's icon is drawn at 0.95 opacity and every other column's at 0.45.
    /// </summary>
    public static double ResolveIconOpacity(FundGuZhiBoardSortState? state, FundGuZhiBoardSortColumn column)
    {
        var current = state ?? Default;
        return current.Column == column ? 0.95 : 0.45;
    }

    /// <summary>
    /// Column and order labels come from the copy presenter, and an enum value with no case here
    /// gets its unknown-column label.
    /// </summary>
    public static string BuildStatusText(FundGuZhiBoardSortState? state)
    {
        var current = state ?? Default;
        var order = NormalizeOrder(current.Order) == "desc"
            ? FundGuZhiBoardSortCopyPresenter.OrderDesc
            : FundGuZhiBoardSortCopyPresenter.OrderAsc;
        return FundGuZhiBoardSortCopyPresenter.FormatStatus(
            current.Column switch
            {
                FundGuZhiBoardSortColumn.EstChangePct => FundGuZhiBoardSortCopyPresenter.ColumnEstChangePct,
                FundGuZhiBoardSortColumn.Deviation => FundGuZhiBoardSortCopyPresenter.ColumnDeviation,
                _ => FundGuZhiBoardSortCopyPresenter.ColumnUnknown
            },
            order);
    }

    public static string NormalizeOrder(string? order)
    {
        return string.Equals(order, "asc", StringComparison.OrdinalIgnoreCase)
            ? "asc"
            : "desc";
    }

    /// <summary>
    /// A column with no case here gives null for every row, so Apply returns the rows in their
    /// input order.
    /// </summary>
    private static decimal? ResolveSortKey(FundGuZhiBoardSortRow row, FundGuZhiBoardSortColumn column)
    {
        return column switch
        {
            FundGuZhiBoardSortColumn.EstChangePct => row.EstimatedChangePctSortKey,
            FundGuZhiBoardSortColumn.Deviation => row.DeviationPctSortKey,
            _ => null
        };
    }
}
