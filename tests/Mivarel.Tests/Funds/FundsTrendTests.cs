/*
 * Checks the fund detail pieces behind the NAV trend view: splitting a remote history fetch into
 * bounded date ranges, merging overlapping pages, and the newest-first list with day changes. It
 * also covers range statistics, CSV export, dragging a stat area on the chart, splicing index bars
 * into a date window, and the intraday estimate's holding contributions and quotes. Each test
 * calls static presenters, or one controller, directly with small hand-made inputs.
 */
using Mivarel.Application.AppNode;
using Mivarel.Application.Funds;
using Mivarel.Presentation;

namespace Mivarel.Tests;

/// <summary>NAV history and trend chart, CSV export, splice overlay, intraday estimate.</summary>
public class FundsTrendTests
{
    [Fact]
    public void Remote_history_is_fetched_in_chunks_merged_and_listed_newest_first_with_day_change()
    {
        // Four years are split so that every range spans at most 800 days by CountSpanDays. The
        // first range starts on the from date and the last ends on the to date; a from date after
        // the to date yields no ranges.
        var ranges = FundDetailTrendHistoryPaging.SplitRemoteFetchRanges(20200101, 20231231, 800);
        Assert.Equal(20200101, ranges[0].FromTradeDate);
        Assert.Equal(20231231, ranges[^1].ToTradeDate);
        Assert.All(ranges, r => Assert.True(FundDetailTrendHistoryPaging.CountSpanDays(r.FromTradeDate, r.ToTradeDate) <= 800));
        Assert.Empty(FundDetailTrendHistoryPaging.SplitRemoteFetchRanges(20231231, 20200101, 800));

        var older = FundNavHistoryRemoteMapper.ToNavBoardRows("000001", "华夏成长",
            [new FundNavHistoryPoint(20240103, 1.0000, 3.0, 3.0), new FundNavHistoryPoint(20240104, 1.0500, 3.05, 3.05)]);
        var newer = FundNavHistoryRemoteMapper.ToNavBoardRows("000001", "华夏成长",
            [new FundNavHistoryPoint(20240104, 1.0500, 3.05, 3.05), new FundNavHistoryPoint(20240105, 1.0290, 3.03, 3.03)]);
        // The two pages overlap on 2024-01-04; the merge keeps that date once and orders the rows
        // oldest first.
        var merged = FundDetailNavHistoryMerger.MergeByLatestDate(newer, older);
        Assert.Equal(["2024-01-03", "2024-01-04", "2024-01-05"], merged.Select(r => r.LatestDate));

        var list = FundDetailNavListPresenter.FromHistoryRows(merged);
        // The list runs newest first. On 2024-01-05 the change is 1.0290 - 1.0500 = -0.0210, and
        // -0.0210 / 1.0500 = -2.00%. On 2024-01-04 the rise is 0.05 / 1.00 = 5.00%. The oldest row
        // has no earlier NAV, so it shows ---.
        Assert.Equal("2024-01-05", list[0].DateText);
        Assert.Equal("-0.0210", list[0].DayChangeText);
        Assert.Equal("-2.00%", list[0].DayRiseText);
        Assert.Equal("5.00%", list[1].DayRiseText);
        Assert.Equal("---", list[2].DayRiseText);

        // Pct is in percent: (1.1 - 1.0) / 1.0 = 10. A zero start gives 0 rather than a division
        // by zero.
        var stats = FundDetailTrendRangeStatsCalcPresenter.Resolve(1.0, 1.1);
        Assert.Equal(0.1, stats.Delta, 9);
        Assert.Equal(10, stats.Pct, 9);
        Assert.Equal(0, FundDetailTrendRangeStatsCalcPresenter.ResolvePct(0.0, 1.1));
    }

    [Fact]
    public void Visible_trend_exports_to_csv_with_header_lines_and_a_file_name()
    {
        var now = new DateTimeOffset(2024, 1, 5, 9, 30, 0, TimeSpan.Zero);
        // The file name is the code plus the time as yyyyMMdd_HHmmss; a blank code becomes
        // unknown.
        Assert.Equal("zendavik_trend_510300_20240105_093000.csv", FundDetailTrendExportPresenter.BuildFileName("510300", now));
        Assert.Equal("zendavik_trend_unknown_20240105_093000.csv", FundDetailTrendExportPresenter.BuildFileName(" ", now));

        DateTime[] dates = [new(2024, 1, 3), new(2024, 1, 4), new(2024, 1, 5)];
        // Indices 1 to 2 are taken inclusively, giving two rows with six-decimal values, and the
        // 2024-01-03 row at index 0 is left out. The text begins with a byte order mark before the
        // # header lines.
        var csv = FundDetailTrendExportPresenter.BuildCsv("t", dates, [1.0, 1.1, 1.2], 1, 2, null, now);
        Assert.StartsWith("\uFEFF# title,t", csv);
        Assert.Contains("# visible_count,2", csv);
        Assert.Contains("2024-01-04,1.100000", csv);
        Assert.DoesNotContain("2024-01-03,", csv);

        // With the start index after the end index, the test expects one visible row, and the stat
        // area's end index is still written as a header.
        var inverted = FundDetailTrendExportPresenter.BuildCsv("t", dates, [1.0, 1.1, 1.2], 2, 0, new FundDetailTrendStatArea(0, 2), now);
        Assert.Contains("# visible_count,1", inverted);
        Assert.Contains("# stat_area_end_index,2", inverted);
        // No dates give an empty string rather than a header-only file.
        Assert.Equal(string.Empty, FundDetailTrendExportPresenter.BuildCsv("t", [], [], 0, 0, null, now));
    }

    [Fact]
    public void Dragging_a_stat_area_edge_past_the_other_keeps_the_fixed_edge()
    {
        // After Reset(100), pressing at 50 and dragging left to 30 makes the press point one edge
        // and the release point the other, so the area is (30, 50).
        var chart = new FundDetailTrendInteractionController();
        chart.Reset(100);
        chart.OnPointerPressed(50, isLeftButton: true, edgeTolerance: 1);
        chart.OnPointerMoved(40, isLeftButton: true, edgeTolerance: 1);
        chart.OnPointerMoved(30, isLeftButton: true, edgeTolerance: 1);
        chart.OnPointerReleased(30);
        Assert.Equal(new FundDetailTrendStatArea(30, 50), chart.StatArea);

        // Pressing at 30, on the left edge within tolerance 1, and dragging past the right edge at
        // 50 keeps 50 fixed and puts the lower value first. The result is (50, 70), both while
        // dragging and after release.
        chart.OnPointerPressed(30, isLeftButton: true, edgeTolerance: 1);
        chart.OnPointerMoved(60, isLeftButton: true, edgeTolerance: 1);
        chart.OnPointerMoved(70, isLeftButton: true, edgeTolerance: 1);
        Assert.Equal(new FundDetailTrendStatArea(50, 70), chart.ActiveStatArea);
        chart.OnPointerReleased(70);
        Assert.Equal(new FundDetailTrendStatArea(50, 70), chart.StatArea);
    }

    [Fact]
    public void Index_splice_points_keep_bars_inside_the_window_and_skip_bad_ones()
    {
        var points = new List<(DateTime Date, double Nav)>();
        // Every price of a bar is set to its close, so only the close matters here.
        MarketDailyBar Bar(string date, double close) => new("000300", date, close, close, close, close, close, 0, 0);
        // The window is 20240103 to 20240105. 2024-01-02 falls before it, bad does not parse,
        // 2024-01-04 has a zero close and 2024-01-08 falls after it, which leaves only 2024-01-03.
        FundDetailIndexSplicePresenter.AppendIndexSplicePoints(
            [Bar("2024-01-02", 3400), Bar("2024-01-03", 3410), Bar("bad", 3420), Bar("2024-01-04", 0), Bar("2024-01-08", 3430)],
            20240103, 20240105, points);

        Assert.Equal([(new DateTime(2024, 1, 3), 3410d)], points);
        Assert.True(FundDetailIndexSplicePresenter.TryParseMarketTradeDate("2024-01-05", out var day));
        Assert.Equal(new DateTime(2024, 1, 5), day);
        Assert.False(FundDetailIndexSplicePresenter.TryParseMarketTradeDate(" ", out _));
    }

    [Fact]
    public void Intraday_estimate_contribution_rates_scale_to_the_holding_weight()
    {
        // The third holding has no change, so it gets no rate at all; the other two are expected
        // to come out at 15 and -15.
        var rates = FundDetailGuZhiHoldingContributionPresenter.CalcContributionRates(
        [
            new FundDetailGuZhiHoldingContributionInput("600519", 10, 2),
            new FundDetailGuZhiHoldingContributionInput("000858", 20, -1),
            new FundDetailGuZhiHoldingContributionInput("300750", 5, null),
        ]);

        Assert.Equal(15, rates["600519"], 9);
        Assert.Equal(-15, rates["000858"], 9);
        Assert.False(rates.ContainsKey("300750"));
        // Rates print with three decimals, a missing rate prints ---, and no holdings give an
        // empty map.
        Assert.Equal("15.000", FundDetailGuZhiHoldingContributionPresenter.FormatContributionRate(rates["600519"]));
        Assert.Equal("---", FundDetailGuZhiHoldingContributionPresenter.FormatContributionRate(null));
        Assert.Empty(FundDetailGuZhiHoldingContributionPresenter.CalcContributionRates([]));

        // CodeText carries an SH prefix, yet the quote keyed 600519 is still found. The last price
        // 10.5 prints as 10.50, and (10.5 - 10) / 10 prints as 5.00%.
        var quoted = FundDetailGuZhiHoldingContributionPresenter.ApplyQuotes(
            [new FundDetailLineItem("1", "贵州茅台", "10%", CodeText: "SH600519")],
            new Dictionary<string, FundDetailGuZhiHoldingQuote> { ["600519"] = new(10.5, 10, 10) });
        Assert.Equal(("10.50", "5.00%"), (quoted[0].LastPriceText, quoted[0].ChangePctText));
    }
}
