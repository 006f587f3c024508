/*
 * Tests the fund NAV board presenters from input rows to display text. Latest snapshots become
 * ranked rows, compare seeds become rank payloads, and board rows pass through the filter and
 * rank-sort presenters. As-of API batches are mapped to rows and day ranks, and the estimate rules
 * and the setup-date and company columns are computed. Each test builds its rows inline, and the
 * presenters share no state between tests.
 */
using Mivarel.Application;
using Mivarel.Application.AppNode;
using Mivarel.Application.Funds;
using Mivarel.Domain.NavStore;
using Mivarel.Presentation;

namespace Mivarel.Tests;

// Build the nav board, period-return ranks, filter and sort, board as of a date, estimate board.
public class NavChromeBoardTests
{
    /// <summary>
    /// Unit NAVs are longs scaled by 1,000,000, and every row has a previous NAV of 1,000,000. Thus
    /// 1_050_000 traces to (1.05 - 1.00) / 1.00 = 5.00% and 1_020_000 to 2.00%.
    /// </summary>
    private static FundLatestSnapshotRow Latest(string code, string type, long unitNav, string style = "") =>
        new(code, code, type, style, 20240105, unitNav, null, null, 20240104, 1_000_000, null, null, null, null, 0, 0);

    [Fact]
    public void LatestBoard_RanksByDayChangeAndDropsReits()
    {
        var board = new NavBoardPresenter().BuildLatest(
            new[] { Latest("000002", "股票型", 1_020_000), Latest("000001", "股票型", 1_050_000), Latest("508000", "基础设施", 1_010_000, "REITs") },
            ChromeNavUniverse.Public);

        Assert.Equal("2024-01-05", board.HeaderText);
        // The 5% fund ranks ahead of the 2% fund, and the row whose style is REITs is left out of
        // the board.
        Assert.Equal(new[] { "000001", "000002" }, board.Rows.Select(r => r.Code));
        Assert.Equal("5.00%", board.Rows[0].RisePctText);
        // Both fractions read 1/2 because the two ranked funds share one type, so both rankings
        // have the same two members.
        Assert.Equal("1/2 1/2", board.Rows[0].CategoryRankText);
        Assert.Equal("2/2 2/2", board.Rows[1].CategoryRankText);
        // A small move stays as it is: 1.0010 against 1.0000 is 0.10%, not 10.00%.
        Assert.Equal("0.10%", new NavBoardPresenter().BuildLatest(new[] { Latest("000003", "股票型", 1_001_000) }, ChromeNavUniverse.Public).Rows[0].RisePctText);

        // Only REITs given: the board is empty rather than failing.
        var empty = new NavBoardPresenter().BuildLatest(new[] { Latest("508000", "REITs", 1_010_000) }, ChromeNavUniverse.Public);
        // Here REITs is given as the type rather than the style, and the row is still dropped,
        // leaving an empty board marked Empty.
        Assert.Equal(NavBoardAvailability.Empty, empty.Availability);
        Assert.Empty(empty.Rows);
    }

    /// <summary>
    /// The day change is given as a percent and its hundredth as a fraction. The optional week
    /// value is a fraction, so 0.0123 later shows as 1.23%. The prev default is the previous date
    /// that most seeds share.
    /// </summary>
    private static NavBoardCompareRankBuilder.HistoryAsOfCompareSeed Seed(string code, string type, decimal day, decimal? week = null, int prev = 20240104) =>
        new(code, code, type, type, 20240105, prev, day, day / 100m, true, week, null, null, null, null, null, null, null, null, null, null, null);

    [Fact]
    public void CompareRanks_ByTypeAndMarket_SkipBlankCodesAndOddPrevDates()
    {
        var payloads = NavBoardCompareRankBuilder.BuildPayloads(
            new[]
            {
                Seed("A", "股票型", 1.5m, week: 0.0123m),
                Seed("B", "股票型", 2.0m),
                Seed("C", "债券型", 0.1m),
                Seed(" ", "股票型", 9m),
                Seed("D", "债券型", 0.5m, prev: 20240103),
            },
            isMoney: false);

        // The whitespace code gets no payload, while D keeps one although its previous date
        // differs.
        Assert.Equal(new[] { "A", "B", "C", "D" }, payloads.Keys.OrderBy(k => k));
        // B's 2.0 leads its type of A and B, and leads all three day-ranked funds A, B and C. D is
        // left out of the count, so the denominator is 3.
        Assert.Equal("1/2", payloads["B"].DayTypeRankText);
        Assert.Equal("1/3", payloads["B"].DayAllRankText);
        Assert.Equal("2/3", payloads["A"].DayAllRankText);
        Assert.Equal("1.23%", payloads["A"].WeekRiseText);
        Assert.Equal("3/3", payloads["C"].DayAllRankText);
        // A previous date off the majority is not ranked for the day.
        Assert.Equal("---", payloads["D"].DayAllRankText);
    }

    [Fact]
    public void FilterRiseOnlyAndFavourites_MoneyBoardIgnoresStoredFilter()
    {
        // RiseOnly keeps the positive rise texts, 001 and 003. The favourites are 002 and 003, so
        // only 003 passes both filters.
        var rows = new[]
        {
            new LegacyBoardFilterRow("001", "股票型", "股票型", "1.20%"),
            new LegacyBoardFilterRow("002", "债券型", "债券型", "-0.30%"),
            new LegacyBoardFilterRow("003", "股票型", "股票型", "0.50%"),
        };
        var filter = LegacyBoardFilterPresenter.BuildDefaultFilter() with
        {
            Range = LegacyBoardRangeFilter.RiseOnly,
            Favorite = LegacyBoardFavoriteFilter.FavoriteOnly,
        };
        var favorites = new HashSet<string> { "002", "003" };

        var filtered = new LegacyBoardFilterPresenter().Apply(rows, r => r, filter, favorites);
        Assert.Equal(new[] { "003" }, filtered.Select(r => r.Code));

        // A money board ignores the stored filter and shows every row.
        var money = LegacyBoardFilterPresenter.BuildEffectiveFilter(filter, LegacyBoardFilterContext.MoneyNav);
        // The effective filter for the money context drops the range and favourite settings, so
        // all three rows pass despite the same favourites set.
        Assert.Equal(3, new LegacyBoardFilterPresenter().Apply(rows, r => r, money, favorites).Count);
    }

    /// <summary>
    /// Only the fourth field, the week type-rank text, is filled; sorting reads it as "rank/total".
    /// </summary>
    private static LegacyBoardRankSortRow RankRow(string code, string weekTypeRank) =>
        new(code, "", "", weekTypeRank, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");

    [Fact]
    public void RankSort_KeepsUnrankedRowsLast()
    {
        // Toggling a column with no prior state starts in descending order.
        var state = LegacyBoardRankSortPresenter.Toggle(null, LegacyBoardRankColumn.WeekTypeRank);
        Assert.Equal(LegacyBoardRankSortDirection.Descending, state.Direction);
        var sorted = new LegacyBoardRankSortPresenter().Apply(
            new[] { RankRow("x", "---"), RankRow("a", "1/10"), RankRow("b", "3/10"), RankRow("y", "abc/10") },
            r => r,
            state);
        // Descending by rank number puts 3/10 before 1/10. The "---" row and the "abc/10" row
        // cannot be parsed and go last, x before y, as they were given.
        Assert.Equal(new[] { "b", "a", "x", "y" }, sorted.Select(r => r.Code));
    }

    [Fact]
    public void AsOfBoard_MapsRowsAndComputesRanksFromApiAnchors()
    {
        // NAVs here are doubles with the previous date and NAV in the batch itself. The day
        // changes trace to 10% for 1.1 against 1.0 and to 2% for 1.02 against 1.0.
        var items = new[]
        {
            new FundBoardNavAsOfItem("000001", "A", "股票型", "2024-03-15", 1.1, null, null, "2024-03-14", 1.0, null, null),
            new FundBoardNavAsOfItem(" ", "blank", "股票型", "2024-03-15", 1.0, null, null, "2024-03-14", 1.0, null, null),
            new FundBoardNavAsOfItem("000002", "B", "股票型", "2024-03-15", 1.02, null, null, "2024-03-14", 1.0, null, null),
        };
        var batch = new FundBoardNavAsOfBatch("2024-03-15", "nav", "F", items.Length, items);

        var rows = BoardHistoryAsOfRowMapper.ToNavBoardRows(batch, isMoney: false);
        // The whitespace-code row is dropped, and the numbers run 1, 2 over the rows that remain
        // rather than keeping input positions.
        Assert.Equal(new[] { "1", "2" }, rows.Select(r => r.NoText));
        Assert.Equal(new[] { "000001", "000002" }, rows.Select(r => r.Code));

        // With an empty history root, the ranks come from the anchors the API sent in the batch:
        // 10% ranks 1/2 and 2% ranks 2/2.
        var payloads = BoardHistoryAsOfCompareEnricher.BuildPayloads(batch, historyRoot: "", isMoney: false);
        Assert.Equal("1/2", payloads["000001"].DayTypeRankText);
        Assert.Equal("2/2", payloads["000002"].DayTypeRankText);

        // An unparseable as-of date gives an empty map.
        Assert.Empty(BoardHistoryAsOfCompareEnricher.BuildPayloads(batch with { Date = "bad" }, "", false));
        // With no date, the as-of button shows its placeholder text.
        Assert.Equal("选择日期", BoardHistoryAsOfPresenter.FormatAsOfButtonDateText(null));
    }

    [Fact]
    public void EstimateBoard_ChangeRulesAndSetupCompanyColumns()
    {
        // The change is (estimate - base) / base * 100, so (1.0123 - 1.0000) / 1.0000 * 100 =
        // 1.23. A zero base gives null instead of dividing.
        Assert.Equal(1.23m, FundGuZhiDisplayRules.TryCalcChangePercent(1.0123m, 1.0000m));
        Assert.Null(FundGuZhiDisplayRules.TryCalcChangePercent(1.0123m, 0m));
        // This pair, whose first date is a day after the second, is refused.
        Assert.False(FundGuZhiDisplayRules.CanShowActual(20240105, 20240104));

        var rows = new[]
        {
            new GuzhiSetupCompanyColumnRefreshPresenter.RowInput("000001", "某基金", "---", "---"),
            new GuzhiSetupCompanyColumnRefreshPresenter.RowInput("000002", "无档案基金", "---", "---"),
        };
        var profiles = new Dictionary<string, FundCatalogProfile>
        {
            ["000001"] = new FundCatalogProfile(20150312, "示例基金管理有限公司"),
        };
        var setupByCode = new Dictionary<string, string> { ["000002"] = " 2019-01-02 " };

        // No company options are given, so company names can only come from catalog profiles. The
        // trimmed fallback setup date is used for codes that have no profile.
        var result = GuzhiSetupCompanyColumnRefreshPresenter.Compute(rows, profiles, Array.Empty<FundCompanyOption>(), setupByCode);

        // Both rows show "---" for both columns, so each gets a change entry, in input order.
        Assert.Equal(2, result.Changes.Count);
        // The profile's integer setup date 20150312 is formatted with dashes, and its company name
        // fills the column.
        Assert.Equal(new GuzhiSetupCompanyColumnRefreshPresenter.RowChange("000001", "2015-03-12", "示例基金管理有限公司"), result.Changes[0]);
        // A fund with no catalog profile takes the fallback setup date and keeps "---" for the company.
        Assert.Equal(new GuzhiSetupCompanyColumnRefreshPresenter.RowChange("000002", "2019-01-02", null), result.Changes[1]);
    }
}
