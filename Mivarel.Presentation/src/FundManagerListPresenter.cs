/*
 * Turns manager-index and manager-change snapshots into display rows. Each builder filters first
 * (by star and keyword, or by keyword alone), then sorts by a named column, and finally formats
 * each field through FundManagerColumnCatalog. The filter and sort steps are deferred LINQ queries
 * that run only once, when ToArray copies the result into an array.
 */
using System.Globalization;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

public static class FundManagerListPresenter
{
    /// <summary>
    /// Any filter value other than QsQ or PrivateS, including new enum members, falls back to "F".
    /// </summary>
    public static string ResolveUniverseCode(FundManagerUniverseFilter filter)
        => filter switch
        {
            FundManagerUniverseFilter.QsQ => "Q",
            FundManagerUniverseFilter.PrivateS => "S",
            _ => "F",
        };

    public static IReadOnlyList<FundManagerIndexRowView> BuildIndexDisplayRows(
        FundManagerIndexSnapshot? snapshot,
        FundManagerIndexListFilter filter)
    {
        // A null snapshot, null rows or an empty list all give an empty result, and the filter is
        // not read.
        if (snapshot?.Rows == null || snapshot.Rows.Count == 0)
            return [];

        IEnumerable<FundManagerIndexRow> rows = snapshot.Rows;
        // Only stars 1 to 5 narrow the list; a missing star or one outside that range shows every
        // row.
        if (filter.Star is >= 1 and <= 5)
            rows = rows.Where(row => row.DisplayStar == filter.Star);

        var keyword = (filter.Keyword ?? string.Empty).Trim();
        if (keyword.Length > 0)
        {
            // A row matches when the keyword appears in the name, the company or the uid digits,
            // or when it parses to the uid's value. The last test covers input like "007", which
            // finds uid 7 even though "7" does not contain "007".
            rows = rows.Where(row =>
                row.ManagerName.Contains(keyword, StringComparison.OrdinalIgnoreCase)
                || row.CompanyHint.Contains(keyword, StringComparison.OrdinalIgnoreCase)
                || row.MgrUid.ToString(CultureInfo.InvariantCulture).Contains(keyword, StringComparison.OrdinalIgnoreCase)
                || (int.TryParse(keyword, NumberStyles.Integer, CultureInfo.InvariantCulture, out var mgr)
                    && row.MgrUid == mgr));
        }

        return SortIndexRows(rows, filter.SortColumn, filter.SortOrder)
            .Select(row => new FundManagerIndexRowView(
                row.MgrUid,
                FundManagerColumnCatalog.FormatText(row.ManagerName),
                FundManagerColumnCatalog.FormatText(row.CompanyHint),
                FundManagerColumnCatalog.FormatStarCell(row.DisplayStar),
                FundManagerColumnCatalog.FormatCount(row.ActiveFundCount),
                FundManagerColumnCatalog.FormatDate(row.FirstTenureDate),
                FundManagerColumnCatalog.FormatText(row.Education)))
            .ToArray();
    }

    private static IEnumerable<FundManagerIndexRow> SortIndexRows(
        IEnumerable<FundManagerIndexRow> rows,
        string sortColumn,
        string sortOrder)
    {
        var ascending = FundOverlayHeaderSortPresenter.IsAscending(sortOrder);
        // An unknown or blank column sorts by star, with a missing star treated as -1. Descending
        // order therefore puts unrated managers last. Ties are always broken by name in ascending
        // ordinal order, whatever the direction.
        return (sortColumn ?? string.Empty).Trim().ToLowerInvariant() switch
        {
            "name" => OrderBy(rows, row => row.ManagerName, StringComparer.OrdinalIgnoreCase, ascending),
            "company" => OrderBy(rows, row => row.CompanyHint, StringComparer.OrdinalIgnoreCase, ascending),
            "active" => OrderBy(rows, row => row.ActiveFundCount, Comparer<int>.Default, ascending),
            "tenure" => OrderBy(rows, row => row.FirstTenureDate, StringComparer.Ordinal, ascending),
            "education" => OrderBy(rows, row => row.Education, StringComparer.OrdinalIgnoreCase, ascending),
            _ => OrderBy(rows, row => row.DisplayStar ?? -1, Comparer<int>.Default, ascending)
                    .ThenBy(row => row.ManagerName, StringComparer.Ordinal),
        };
    }

    /// <summary>
    /// Follows the same filter, sort and format path as the index rows, but has no star filter. The
    /// fund code is passed through unformatted.
    /// </summary>
    public static IReadOnlyList<FundManagerChangeRowView> BuildChangeDisplayRows(
        FundManagerChangeSnapshot? snapshot,
        FundManagerChangeListFilter filter)
    {
        if (snapshot?.Rows == null || snapshot.Rows.Count == 0)
            return [];

        IEnumerable<FundManagerChangeRow> rows = snapshot.Rows;
        var keyword = (filter.Keyword ?? string.Empty).Trim();
        if (keyword.Length > 0)
        {
            rows = rows.Where(row =>
                row.FundCode.Contains(keyword, StringComparison.OrdinalIgnoreCase)
                || row.FundName.Contains(keyword, StringComparison.OrdinalIgnoreCase)
                || row.ManagerName.Contains(keyword, StringComparison.OrdinalIgnoreCase));
        }

        return SortChangeRows(rows, filter.SortColumn, filter.SortOrder)
            .Select(row => new FundManagerChangeRowView(
                row.MgrUid,
                row.FundCode,
                FundManagerColumnCatalog.FormatText(row.FundName),
                FundManagerColumnCatalog.FormatText(row.ManagerName),
                FundManagerColumnCatalog.FormatDate(row.ChangeDate)))
            .ToArray();
    }

    private static IEnumerable<FundManagerChangeRow> SortChangeRows(
        IEnumerable<FundManagerChangeRow> rows,
        string sortColumn,
        string sortOrder)
    {
        var ascending = FundOverlayHeaderSortPresenter.IsAscending(sortOrder);
        // An unrecognised column sorts by change date, compared ordinally as text.
        return (sortColumn ?? string.Empty).Trim().ToLowerInvariant() switch
        {
            "fundcode" => OrderBy(rows, row => row.FundCode, StringComparer.OrdinalIgnoreCase, ascending),
            "fundname" => OrderBy(rows, row => row.FundName, StringComparer.OrdinalIgnoreCase, ascending),
            "manager" => OrderBy(rows, row => row.ManagerName, StringComparer.OrdinalIgnoreCase, ascending),
            _ => OrderBy(rows, row => row.ChangeDate, StringComparer.Ordinal, ascending),
        };
    }

    /// <summary>
    /// Returns an ordered sequence so callers can chain ThenBy. LINQ ordering is stable, so rows
    /// with equal keys keep their input order in either direction.
    /// </summary>
    private static IOrderedEnumerable<T> OrderBy<T, TKey>(
        IEnumerable<T> source,
        Func<T, TKey> keySelector,
        IComparer<TKey> comparer,
        bool ascending)
        => ascending
            ? source.OrderBy(keySelector, comparer)
            : source.OrderByDescending(keySelector, comparer);
}
