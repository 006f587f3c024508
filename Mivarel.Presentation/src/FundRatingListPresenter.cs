/*
 * Turns a fund rating snapshot into display rows by filtering on strategy, star and keyword,
 * sorting by a chosen column, and formatting each remaining row's cells through
 * FundRatingColumnCatalog. The filters stack up as deferred LINQ queries. They only run when
 * BuildDisplayRows materializes the sorted result. Sorting uses the filter's explicit column and
 * order when they are set; otherwise it maps the single legacy sort key through
 * MapLegacySortColumn and MapLegacySortOrder.
 */
using System.Collections.Generic;
using System.Linq;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>纯展示逻辑：筛选排序与列格式化（可单元测试）。</summary>
public static class FundRatingListPresenter
{
    public static IReadOnlyList<FundRatingListRowView> BuildDisplayRows(
        FundRatingListSnapshot? snapshot,
        FundRatingListFilter filter)
    {
        // A null snapshot, null rows or an empty list all return an empty array, so callers never
        // receive null.
        if (snapshot?.Rows == null || snapshot.Rows.Count == 0)
        {
            return Array.Empty<FundRatingListRowView>();
        }

        IEnumerable<FundRatingRow> query = snapshot.Rows;

        query = ApplyStrategyFilter(query, filter);

        // A star outside 1 to 5, including null, applies no star filter. When the filter does
        // apply, passive rows are dropped even if their star matches.
        if (filter.Star is >= 1 and <= 5)
        {
            query = query.Where(row => !row.IsPassive && row.Star == filter.Star);
        }

        // The keyword is trimmed, so a keyword of only spaces filters nothing. Matching is a
        // case-insensitive substring test on either code or name.
        var keyword = (filter.Keyword ?? string.Empty).Trim();
        if (keyword.Length > 0)
        {
            query = query.Where(row =>
                row.FundCode.Contains(keyword, StringComparison.OrdinalIgnoreCase) ||
                row.FundName.Contains(keyword, StringComparison.OrdinalIgnoreCase));
        }

        // Column and order each fall back to the legacy key on their own. A filter with SortColumn
        // set but SortOrder blank takes its order from Sort. For example, Sort CagrDesc yields
        // "cagr" and "desc".
        var sortColumn = string.IsNullOrWhiteSpace(filter.SortColumn)
            ? MapLegacySortColumn(filter.Sort)
            : filter.SortColumn;
        var sortOrder = string.IsNullOrWhiteSpace(filter.SortOrder)
            ? MapLegacySortOrder(filter.Sort)
            : filter.SortOrder;
        // ToList runs the composed query once, so the loop can index rows and size the result
        // array exactly.
        var ordered = SortRows(query, sortColumn, sortOrder).ToList();
        var result = new FundRatingListRowView[ordered.Count];
        for (var i = 0; i < ordered.Count; i++)
        {
            var row = ordered[i];
            result[i] = new FundRatingListRowView(
                row.FundCode,
                row.FundName,
                FundRatingColumnCatalog.FormatStarCell(row.Star, row.IsPassive, row.TrackingGrade),
                FundRatingColumnCatalog.FormatText(row.PeerRankText),
                FundRatingColumnCatalog.FormatPercent(row.Cagr, true),
                FundRatingColumnCatalog.FormatPercent(row.MaxDrawdown, true),
                FundRatingColumnCatalog.FormatDecimal(row.Sharpe, "0.##"),
                FundRatingColumnCatalog.FormatText(row.CompanyName),
                FundRatingColumnCatalog.FormatText(row.StrategyTypeName),
                row.PrimaryFundCode);
        }

        return result;
    }

    /// <summary>
    /// Any key not listed maps to "star", the same sort SortRows uses for unknown columns.
    /// </summary>
    public static string MapLegacySortColumn(FundRatingSortKey sort)
    {
        return sort switch
        {
            FundRatingSortKey.PeerAsc => "peer",
            FundRatingSortKey.CagrDesc => "cagr",
            FundRatingSortKey.DrawdownAsc => "drawdown",
            FundRatingSortKey.SharpeDesc => "sharpe",
            _ => "star",
        };
    }

    /// <summary>
    /// Only the two ascending keys map to "asc"; every other value sorts descending.
    /// </summary>
    public static string MapLegacySortOrder(FundRatingSortKey sort)
    {
        return sort switch
        {
            FundRatingSortKey.PeerAsc => "asc",
            FundRatingSortKey.DrawdownAsc => "asc",
            _ => "desc",
        };
    }

    /// <summary>
    /// Only one strategy filter applies, in this precedence: a non-blank private strategy label,
    /// then an explicit StrategyTypeId, then the Strategy enum. Any other enum value leaves the
    /// rows unfiltered.
    /// </summary>
    private static IEnumerable<FundRatingRow> ApplyStrategyFilter(IEnumerable<FundRatingRow> rows, FundRatingListFilter filter)
    {
        if (!string.IsNullOrWhiteSpace(filter.PrivateStrategyLabel))
        {
            var label = filter.PrivateStrategyLabel.Trim();
            return rows.Where(row => PrivateFundRatingStrategyCatalog.Matches(row, label));
        }

        if (filter.StrategyTypeId is { } strategyTypeId)
        {
            return rows.Where(row => row.StrategyTypeId == strategyTypeId);
        }

        return filter.Strategy switch
        {
            FundRatingStrategyFilter.EquityActive => rows.Where(row => row.StrategyTypeId == 502),
            FundRatingStrategyFilter.IndexPassive => rows.Where(row => row.StrategyTypeId == 501),
            FundRatingStrategyFilter.MivarelLink => rows.Where(row => row.StrategyTypeId == 503),
            FundRatingStrategyFilter.FixedIncome => rows.Where(row => row.StrategyTypeId == 504),
            FundRatingStrategyFilter.Money => rows.Where(row => row.StrategyTypeId == 505),
            _ => rows
        };
    }

    private static IEnumerable<FundRatingRow> SortRows(IEnumerable<FundRatingRow> rows, string sortColumn, string sortOrder)
    {
        var ascending = FundOverlayHeaderSortPresenter.IsAscending(sortOrder);
        // The column key is trimmed and lowercased, so " CAGR " selects the cagr sort. A null or
        // unrecognised key falls through to the star sort.
        var key = (sortColumn ?? string.Empty).Trim().ToLowerInvariant();
        // Null metrics sort as double.MinValue and a null star as -1, so missing values go last
        // when descending and first when ascending. The star fallback breaks ties by peer rank,
        // always ascending, whatever the main order.
        return key switch
        {
            "code" => OrderBy(rows, row => row.FundCode, StringComparer.OrdinalIgnoreCase, ascending),
            "name" => OrderBy(rows, row => row.FundName, StringComparer.OrdinalIgnoreCase, ascending),
            "peer" => OrderBy(rows, row => row.PeerRankText, Comparer<string>.Create(ComparePeerRank), ascending),
            "cagr" => OrderBy(rows, row => row.Cagr ?? double.MinValue, Comparer<double>.Default, ascending),
            "drawdown" => OrderBy(rows, row => row.MaxDrawdown ?? double.MinValue, Comparer<double>.Default, ascending),
            "sharpe" => OrderBy(rows, row => row.Sharpe ?? double.MinValue, Comparer<double>.Default, ascending),
            "company" => OrderBy(rows, row => row.CompanyName, StringComparer.OrdinalIgnoreCase, ascending),
            "strategy" => OrderBy(rows, row => row.StrategyTypeName, StringComparer.OrdinalIgnoreCase, ascending),
            _ => OrderBy(rows, row => row.Star ?? -1, Comparer<int>.Default, ascending).ThenBy(row => row.PeerRankText, Comparer<string>.Create(ComparePeerRank)),
        };
    }

    /// <summary>
    /// Numeric ranks decide only when both texts have a leading number and the numbers differ;
    /// otherwise the whole strings are compared ordinally. For example, "9/120" sorts before
    /// "10/120" by rank. "5/100" and "5/200" tie on 5, so they fall back to ordinal order and
    /// "5/100" comes first.
    /// </summary>
    private static int ComparePeerRank(string x, string y)
    {
        if (TryParseLeadingRank(x, out var xRank) && TryParseLeadingRank(y, out var yRank) && xRank != yRank)
        {
            return xRank.CompareTo(yRank);
        }

        return string.CompareOrdinal(x, y);
    }

    private static bool TryParseLeadingRank(string text, out long rank)
    {
        // Leading whitespace is skipped and ASCII digits are kept up to the first other character,
        // so " 12/300" yields 12. Text without a leading digit, or with digits too long for a
        // long, makes TryParse fail and return false.
        var digits = new string((text ?? string.Empty).TrimStart().TakeWhile(c => c >= '0' && c <= '9').ToArray());
        return long.TryParse(digits, out rank);
    }

    private static IOrderedEnumerable<T> OrderBy<T, TKey>(
        IEnumerable<T> source,
        Func<T, TKey> keySelector,
        IComparer<TKey> comparer,
        bool ascending)
    {
        // Returns IOrderedEnumerable so the star sort can chain ThenBy for its tie-break.
        return ascending
            ? source.OrderBy(keySelector, comparer)
            : source.OrderByDescending(keySelector, comparer);
    }
}
