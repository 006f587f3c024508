/*
 * Turns a snapshot of private-equity holding timelines into filter defaults, year and quarter pick
 * lists, and a view model that shows either one row per stock or one group per product. BuildView
 * is the main entry point. It narrows the snapshot's timelines by quarter or year, by change
 * status and by search text. It then groups what remains by stock code or by product reference,
 * and sorts the result. The view mode and sort key are compared against copy strings from
 * PrivatePeHoldersCopyPresenter, so the filter must carry exactly those values.
 */
using System.Globalization;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>
/// Pure C# presenter for the Private PE Holders view.
/// </summary>
public static class PrivatePeHoldersPresenter
{
    /// <summary>
    /// Shown in place of any missing quarter, percentage, share count or window label.
    /// </summary>
    public const string NullText = "---";

    /// <summary>
    /// Each of these four options returns a copy string, so a filter's ViewMode and SortKey must
    /// hold that exact text for BuildView to recognise it.
    /// </summary>
    public static string ViewByStock => PrivatePeHoldersCopyPresenter.ByStock;
    public static string ViewByProduct => PrivatePeHoldersCopyPresenter.ByFund;
    public static string SortByPct => PrivatePeHoldersCopyPresenter.SharePct;
    public static string SortByHits => PrivatePeHoldersCopyPresenter.HitCount;

    /// <summary>
    /// Change-only filtering matches the raw status ordinally and without trimming, so a status
    /// with different case or extra spaces fails this check.
    /// </summary>
    private static readonly HashSet<string> ChangeStatuses = new(StringComparer.Ordinal)
    {
        PrivatePeHoldersCopyPresenter.Entered,
        PrivatePeHoldersCopyPresenter.Increased,
        PrivatePeHoldersCopyPresenter.Reduced,
        PrivatePeHoldersCopyPresenter.Exited
    };

    /// <summary>
    /// Uses the first quarter available from the anchor, then the last window quarter, then the
    /// first listed quarter. The year comes from that quarter's first four characters, or else from
    /// the first payload year, which is 0 when there is none. The remaining arguments select the
    /// stock view and the percentage sort.
    /// </summary>
    public static PrivatePeHoldersFilterState CreateDefaultFilter(PrivatePeHoldersSnapshot snapshot)
    {
        var latest = snapshot.AnchorQuarter
                     ?? snapshot.WindowQuarters.LastOrDefault()
                     ?? snapshot.Quarters.FirstOrDefault()
                     ?? string.Empty;
        var year = TryParseYear(latest);
        return new PrivatePeHoldersFilterState(
            year ?? snapshot.YearsInPayload.FirstOrDefault(),
            latest,
            false,
            string.Empty,
            ViewByStock,
            SortByPct,
            true);
    }

    public static IReadOnlyList<int> BuildYearOptions(PrivatePeHoldersSnapshot snapshot)
    {
        // The reversed comparer lists the newest year first, and the set drops duplicates between
        // payload years and years parsed from quarters.
        var years = new SortedSet<int>(Comparer<int>.Create((a, b) => b.CompareTo(a)));  // descending
        foreach (var y in snapshot.YearsInPayload)
        {
            // Non-positive payload years are skipped; years parsed from quarter strings are not
            // checked this way.
            if (y > 0) years.Add(y);
        }
        foreach (var q in snapshot.Quarters)
        {
            var y = TryParseYear(q);
            if (y.HasValue) years.Add(y.Value);
        }
        return years.ToList();
    }

    public static IReadOnlyList<string> BuildQuarterOptions(PrivatePeHoldersSnapshot snapshot, int? year)
    {
        // The window quarters are used only when the full quarter list is empty. With year 2024,
        // "2024Q3" is kept and "2023Q4" is dropped. Duplicates that differ only in case collapse,
        // and the descending text order puts "2024Q3" before "2024Q1".
        return (snapshot.Quarters.Count > 0 ? snapshot.Quarters : snapshot.WindowQuarters)
            .Where(q => !string.IsNullOrWhiteSpace(q))
            .Where(q => !year.HasValue || q.StartsWith(year.Value.ToString(CultureInfo.InvariantCulture), StringComparison.Ordinal))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .OrderByDescending(q => q, StringComparer.OrdinalIgnoreCase)
            .ToList();
    }

    public static PrivatePeHoldersViewModel BuildView(PrivatePeHoldersSnapshot snapshot, PrivatePeHoldersFilterState filter)
    {
        var search = (filter.SearchText ?? string.Empty).Trim();
        // The quarter is upper-cased here, so the quarter label shown in the view model is always
        // upper case.
        var quarter = (filter.Quarter ?? string.Empty).Trim().ToUpperInvariant();

        var filtered = new List<PrivatePeTimeline>();
        foreach (var tl in snapshot.Timelines)
        {
            // The filters run in order: quarter or year first, then change status, then search
            // text.
            if (!MatchesQuarter(tl, quarter, filter.Year)) continue;
            if (filter.ChangesOnly && !ChangeStatuses.Contains(tl.Status ?? string.Empty)) continue;
            if (!MatchesSearch(tl, search)) continue;
            filtered.Add(tl);
        }

        // Any ViewMode other than the by-product copy falls through to the stock view.
        if (string.Equals(filter.ViewMode, ViewByProduct, StringComparison.Ordinal))
        {
            var groups = BuildProductGroups(filtered, filter);
            return new PrivatePeHoldersViewModel(
                ViewByProduct,
                Array.Empty<PrivatePeStockRow>(),
                groups,
                filtered.Select(t => t.StockCode).Distinct(StringComparer.OrdinalIgnoreCase).Count(),
                groups.Count,
                string.IsNullOrWhiteSpace(quarter) ? NullText : quarter,
                BuildWindowLabel(snapshot));
        }

        var rows = BuildStockRows(filtered, filter);
        return new PrivatePeHoldersViewModel(
            ViewByStock,
            rows,
            Array.Empty<PrivatePeProductGroupRow>(),
            rows.Count,
            filtered.Select(t => t.ProductRef).Distinct(StringComparer.OrdinalIgnoreCase).Count(),
            string.IsNullOrWhiteSpace(quarter) ? NullText : quarter,
            BuildWindowLabel(snapshot));
    }

    /// <summary>
    /// Shows up to four decimals with no trailing zeros, so 12.5 gives "12.5%" and 3.14159 gives
    /// "3.1416%".
    /// </summary>
    public static string FormatPct(double? pct)
        => pct is null ? NullText : pct.Value.ToString("0.####", CultureInfo.InvariantCulture) + "%";

    /// <summary>
    /// Prints the whole number with no group separators, so 1234567 gives "1234567".
    /// </summary>
    public static string FormatShares(long? shares)
        => shares is null ? NullText : shares.Value.ToString("0", CultureInfo.InvariantCulture);

    /// <summary>
    /// A blank status is shown as the holding label, and any other status is trimmed.
    /// </summary>
    public static string StatusLabel(string? status)
        => string.IsNullOrWhiteSpace(status) ? PrivatePeHoldersCopyPresenter.Holding : status.Trim();

    private static IReadOnlyList<PrivatePeStockRow> BuildStockRows(IReadOnlyList<PrivatePeTimeline> timelines, PrivatePeHoldersFilterState filter)
    {
        // Stock codes are grouped case-insensitively, and the first spelling seen becomes the row
        // key. Timelines with no stock code are left out of the rows.
        var byStock = new Dictionary<string, List<PrivatePeTimeline>>(StringComparer.OrdinalIgnoreCase);
        foreach (var tl in timelines)
        {
            var key = tl.StockCode ?? string.Empty;
            if (key.Length == 0) continue;
            if (!byStock.TryGetValue(key, out var list))
            {
                list = new List<PrivatePeTimeline>();
                byStock[key] = list;
            }
            list.Add(tl);
        }

        var rows = new List<PrivatePeStockRow>(byStock.Count);
        foreach (var (code, list) in byStock)
        {
            // The first non-blank stock name among the grouped timelines is used.
            var stockName = list.Select(i => i.StockName).FirstOrDefault(n => !string.IsNullOrWhiteSpace(n)) ?? string.Empty;
            // Missing percentages count as 0 in the sum.
            var pctSum = list.Sum(i => i.LatestPct ?? 0);
            // Statuses are ordered by StatusRank, with Entered highest. Labels with the same rank
            // are then ordered ordinally.
            var statusCounts = list
                .GroupBy(i => StatusLabel(i.Status), StringComparer.Ordinal)
                .OrderByDescending(g => StatusRank(g.Key))
                .ThenBy(g => g.Key, StringComparer.Ordinal)
                .Select(g => new PrivatePeStatusCount(g.Key, g.Count()))
                .ToList();
            // Holdings are listed from largest to smallest latest percentage, with a missing value
            // sorting as 0. The product name falls back to SmName when it is blank.
            var holdings = list
                .OrderByDescending(i => i.LatestPct ?? 0)
                .Select(i => new PrivatePeHoldingLine(
                    i.ProductRef,
                    string.IsNullOrWhiteSpace(i.ProductName) ? i.SmName : i.ProductName,
                    i.FundCode,
                    i.HolderRank,
                    i.LatestShares,
                    i.LatestPct,
                    StatusLabel(i.Status)))
                .ToList();
            rows.Add(new PrivatePeStockRow(
                code,
                stockName,
                list.Count,
                pctSum,
                statusCounts,
                holdings));
        }

        return SortStockRows(rows, filter);
    }

    /// <summary>
    /// Does the same grouping as BuildStockRows but keyed by product reference. Each group lists
    /// the stocks that product holds.
    /// </summary>
    private static IReadOnlyList<PrivatePeProductGroupRow> BuildProductGroups(IReadOnlyList<PrivatePeTimeline> timelines, PrivatePeHoldersFilterState filter)
    {
        var byProduct = new Dictionary<string, List<PrivatePeTimeline>>(StringComparer.OrdinalIgnoreCase);
        foreach (var tl in timelines)
        {
            var key = tl.ProductRef ?? string.Empty;
            if (key.Length == 0) continue;
            if (!byProduct.TryGetValue(key, out var list))
            {
                list = new List<PrivatePeTimeline>();
                byProduct[key] = list;
            }
            list.Add(tl);
        }

        var groups = new List<PrivatePeProductGroupRow>(byProduct.Count);
        foreach (var (productRef, list) in byProduct)
        {
            // The display name is the first non-blank product name or SmName, and otherwise the
            // product reference itself.
            var name = list.Select(i => string.IsNullOrWhiteSpace(i.ProductName) ? i.SmName : i.ProductName)
                .FirstOrDefault(n => !string.IsNullOrWhiteSpace(n))
                ?? productRef;
            var pctSum = list.Sum(i => i.LatestPct ?? 0);
            var statusCounts = list
                .GroupBy(i => StatusLabel(i.Status), StringComparer.Ordinal)
                .OrderByDescending(g => StatusRank(g.Key))
                .Select(g => new PrivatePeStatusCount(g.Key, g.Count()))
                .ToList();
            var holdings = list
                .OrderByDescending(i => i.LatestPct ?? 0)
                .Select(i => new PrivatePeHoldingLine(
                    i.StockCode,
                    i.StockName,
                    i.FundCode,
                    i.HolderRank,
                    i.LatestShares,
                    i.LatestPct,
                    StatusLabel(i.Status)))
                .ToList();
            groups.Add(new PrivatePeProductGroupRow(productRef, name, list.Count, pctSum, statusCounts, holdings));
        }

        // Any sort key other than the hit-count copy sorts by percentage sum. The other measure
        // breaks ties in the same direction.
        var query = filter.SortKey == SortByHits
            ? (filter.SortDescending
                ? groups.OrderByDescending(g => g.HitCount).ThenByDescending(g => g.PctSum)
                : groups.OrderBy(g => g.HitCount).ThenBy(g => g.PctSum))
            : (filter.SortDescending
                ? groups.OrderByDescending(g => g.PctSum).ThenByDescending(g => g.HitCount)
                : groups.OrderBy(g => g.PctSum).ThenBy(g => g.HitCount));
        // Ties left after both numeric keys are ordered by product name, A to Z, ignoring case.
        return query.ThenBy(g => g.ProductName, StringComparer.OrdinalIgnoreCase).ToList();
    }

    /// <summary>
    /// Sorts by hit count or percentage sum, with the other measure breaking ties, then by stock
    /// code. For example, sorting by hits descending puts 3 hits at 10% before 3 hits at 5%, and
    /// that row before 2 hits at 40%.
    /// </summary>
    private static IReadOnlyList<PrivatePeStockRow> SortStockRows(List<PrivatePeStockRow> rows, PrivatePeHoldersFilterState filter)
    {
        var query = filter.SortKey == SortByHits
            ? (filter.SortDescending
                ? rows.OrderByDescending(r => r.HitCount).ThenByDescending(r => r.PctSum)
                : rows.OrderBy(r => r.HitCount).ThenBy(r => r.PctSum))
            : (filter.SortDescending
                ? rows.OrderByDescending(r => r.PctSum).ThenByDescending(r => r.HitCount)
                : rows.OrderBy(r => r.PctSum).ThenBy(r => r.HitCount));
        return query.ThenBy(r => r.StockCode, StringComparer.OrdinalIgnoreCase).ToList();
    }

    private static bool MatchesQuarter(PrivatePeTimeline tl, string? selectedQuarter, int? year)
    {
        // A selected quarter takes priority over the year, so the year is ignored whenever a
        // quarter is set.
        if (!string.IsNullOrWhiteSpace(selectedQuarter))
        {
            // Show exited stocks in their exit quarter
            if (string.Equals(tl.ExitQuarter, selectedQuarter, StringComparison.OrdinalIgnoreCase)
                && string.Equals(tl.Status, PrivatePeHoldersCopyPresenter.Exited, StringComparison.Ordinal))
            {
                return true;
            }
            // Otherwise the timeline must have a data point in exactly that quarter, ignoring
            // case.
            return tl.Points.Any(p => string.Equals(p.Quarter, selectedQuarter, StringComparison.OrdinalIgnoreCase));
        }

        if (!year.HasValue) return true;
        // Year matching is an ordinal prefix test, so year 2024 matches a quarter such as
        // "2024Q2".
        var prefix = year.Value.ToString(CultureInfo.InvariantCulture);
        if (!string.IsNullOrWhiteSpace(tl.ExitQuarter)
            && tl.ExitQuarter.StartsWith(prefix, StringComparison.Ordinal)
            && string.Equals(tl.Status, PrivatePeHoldersCopyPresenter.Exited, StringComparison.Ordinal))
        {
            return true;
        }
        // With no quarter selected, the timeline is kept if it exited in that year or has any
        // point whose quarter starts with the year.
        return tl.Points.Any(p => p.Quarter.StartsWith(prefix, StringComparison.Ordinal));
    }

    private static bool MatchesSearch(PrivatePeTimeline tl, string search)
    {
        // An empty search keeps every timeline.
        if (search.Length == 0) return true;
        var term = search.ToLowerInvariant();
        // A timeline matches when any one of its six text fields contains the term, ignoring case.
        // Null fields count as empty.
        return (tl.StockCode ?? string.Empty).Contains(term, StringComparison.OrdinalIgnoreCase)
            || (tl.StockName ?? string.Empty).Contains(term, StringComparison.OrdinalIgnoreCase)
            || (tl.ProductName ?? string.Empty).Contains(term, StringComparison.OrdinalIgnoreCase)
            || (tl.SmName ?? string.Empty).Contains(term, StringComparison.OrdinalIgnoreCase)
            || (tl.ProductRef ?? string.Empty).Contains(term, StringComparison.OrdinalIgnoreCase)
            || (tl.FundCode ?? string.Empty).Contains(term, StringComparison.OrdinalIgnoreCase);
    }

    private static string BuildWindowLabel(PrivatePeHoldersSnapshot snapshot)
    {
        // Lists every window quarter separated by a middle dot. Without a window, the anchor
        // quarter is shown, or the null text.
        if (snapshot.WindowQuarters.Count > 0)
        {
            return string.Join(" · ", snapshot.WindowQuarters);
        }
        return snapshot.AnchorQuarter ?? NullText;
    }

    /// <summary>
    /// Reads the leading four characters as digits only; NumberStyles.None rejects signs and
    /// spaces. So "2024Q1" gives 2024, while "Q1 2024" or "24Q1" gives null.
    /// </summary>
    private static int? TryParseYear(string? quarter)
    {
        if (string.IsNullOrWhiteSpace(quarter) || quarter.Length < 4) return null;
        return int.TryParse(quarter.AsSpan(0, 4), NumberStyles.None, CultureInfo.InvariantCulture, out var y) ? y : null;
    }

    /// <summary>
    /// Ranks statuses for display order: Entered 5, Increased 4, Reduced 3, Exited 2, still on list
    /// or holding 1, and any other label 0.
    /// </summary>
    private static int StatusRank(string status)
    {
        if (status == PrivatePeHoldersCopyPresenter.Entered) return 5;
        if (status == PrivatePeHoldersCopyPresenter.Increased) return 4;
        if (status == PrivatePeHoldersCopyPresenter.Reduced) return 3;
        if (status == PrivatePeHoldersCopyPresenter.Exited) return 2;
        if (status == PrivatePeHoldersCopyPresenter.StillOnList || status == PrivatePeHoldersCopyPresenter.Holding) return 1;
        return 0;
    }
}
