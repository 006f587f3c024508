/*
 * Defines the filter and row-view records, then turns a list snapshot into display rows. Rows are
 * narrowed by keyword, sorted by the requested column or a segment default, and formatted cell by
 * cell through FundCompanyColumnCatalog. FundCompanyListDiskHydratePresenter decides when a cached
 * file may fill an empty store and names that file after the segment and NAV status.
 */
using System.Globalization;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>列表查询条件。</summary>
public sealed record FundCompanyListFilter(
    FundCompanyListSegment Segment = FundCompanyListSegment.Public,
    FundCompanyNavStatus NavStatus = FundCompanyNavStatus.All,
    string Keyword = "",
    string SortColumn = "",
    string SortOrder = "desc");

/// <summary>单行展示文案。</summary>
public sealed record FundCompanyListRowView(
    int Uid,
    string ShortName,
    string AumText,
    string LiveProductText,
    string ExpiredProductText,
    string ManagerCountText,
    string QualityStarText);

/// <summary>
/// Governs loading a saved list from disk into the in-memory store.
/// </summary>
public static class FundCompanyListDiskHydratePresenter
{
    /// <summary>
    /// Hydrates only when the store is empty and the file has rows, so a populated store is never
    /// overwritten by disk data.
    /// </summary>
    public static bool ShouldHydrate(bool storeEmpty, int diskRowCount)
        => storeEmpty && diskRowCount > 0;

    /// <summary>
    /// Enum values format by name, e.g. Public with All gives "list-Public-All.json", one file per
    /// segment and status pair.
    /// </summary>
    public static string BuildFileName(FundCompanyListSegment segment, FundCompanyNavStatus navStatus)
        => $"list-{segment}-{navStatus}.json";
}

public static class FundCompanyListPresenter
{
    public static IReadOnlyList<FundCompanyListRowView> BuildDisplayRows(
        FundCompanyListSnapshot? snapshot,
        FundCompanyListFilter filter)
    {
        // A null snapshot, null rows or zero rows return an empty array before any filtering.
        if (snapshot?.Rows == null || snapshot.Rows.Count == 0)
        {
            return Array.Empty<FundCompanyListRowView>();
        }

        IEnumerable<FundCompanyRow> rows = snapshot.Rows;
        // A null keyword counts as empty, and a whitespace-only keyword trims to empty and
        // disables the filter.
        var keyword = (filter.Keyword ?? string.Empty).Trim();
        if (keyword.Length > 0)
        {
            // A row is kept when either its short name or its organisation name contains the
            // keyword, ignoring case.
            rows = rows.Where(row =>
                row.ShortName.Contains(keyword, StringComparison.OrdinalIgnoreCase)
                || row.OrgName.Contains(keyword, StringComparison.OrdinalIgnoreCase));
        }

        var sortCol = filter.SortColumn;
        var sortOrder = filter.SortOrder;
        // With no sort column, Public and Private default to AUM and other segments to live
        // products, always descending, ignoring the filter's SortOrder.
        if (string.IsNullOrWhiteSpace(sortCol))
        {
            sortCol = filter.Segment is FundCompanyListSegment.Public or FundCompanyListSegment.Private
                ? "aum"
                : "live";
            sortOrder = "desc";
        }

        // ToArray forces the deferred filter and sort to run once. The star cell depends on each
        // row's own segment, not on the filter's segment.
        return SortRows(rows, sortCol, sortOrder)
            .Select(row => new FundCompanyListRowView(
                row.Uid,
                FundCompanyColumnCatalog.FormatText(row.ShortName),
                FundCompanyColumnCatalog.FormatAum(row),
                FundCompanyColumnCatalog.FormatCount(row.LiveProductCount),
                FundCompanyColumnCatalog.FormatCount(row.ExpiredProductCount),
                FundCompanyColumnCatalog.FormatCount(row.ManagerCount),
                FundCompanyColumnCatalog.ShowsQualityStar(row.Segment)
                    ? FundCompanyColumnCatalog.FormatStarCell(row.CompositeStar)
                    : "—"))
            .ToArray();
    }

    private static IEnumerable<FundCompanyRow> SortRows(
        IEnumerable<FundCompanyRow> rows,
        string sortColumn,
        string sortOrder)
    {
        // Direction comes from the shared header-sort helper, so the list reads sort order strings
        // the same way other overlay headers do.
        var ascending = FundOverlayHeaderSortPresenter.IsAscending(sortOrder);
        // The key is trimmed and lower-cased; "aum", an empty key or any unknown key all fall to
        // the AUM sort.
        var key = (sortColumn ?? string.Empty).Trim().ToLowerInvariant();
        return key switch
        {
            "name" => OrderBy(rows, row => row.ShortName, StringComparer.OrdinalIgnoreCase, ascending),
            "live" => OrderBy(rows, row => row.LiveProductCount, Comparer<int>.Default, ascending),
            "expired" => OrderBy(rows, row => row.ExpiredProductCount, Comparer<int>.Default, ascending),
            "managers" => OrderBy(rows, row => row.ManagerCount, Comparer<int>.Default, ascending),
            "star" => OrderBy(rows, row => row.CompositeStar ?? -1, Comparer<int>.Default, ascending),
            _ => OrderBy(rows, ParseAumSortKey, Comparer<double>.Default, ascending)
        };
    }

    /// <summary>
    /// Chooses OrderBy or OrderByDescending with the given comparer; LINQ sorting is stable, so
    /// tied rows keep their filtered order.
    /// </summary>
    private static IOrderedEnumerable<T> OrderBy<T, TKey>(
        IEnumerable<T> source,
        Func<T, TKey> keySelector,
        IComparer<TKey> comparer,
        bool ascending)
        => ascending
            ? source.OrderBy(keySelector, comparer)
            : source.OrderByDescending(keySelector, comparer);

    private static double ParseAumSortKey(FundCompanyRow row)
    {
        // Private rows use their live-product count as the AUM sort key; their displayed AUM is
        // tier text and is not parsed here.
        if (row.Segment == FundCompanyListSegment.Private)
        {
            return row.LiveProductCount;
        }

        // Parsed with the invariant culture, so "12.5" sorts as 12.5, while "---", blank or "12,5"
        // sort as 0.
        return double.TryParse(row.AumYi, NumberStyles.Float, CultureInfo.InvariantCulture, out var aum)
            ? aum
            : 0;
    }
}
