/*
 * Tests for the list-style screens: fund comparison, smart pick, rating, manager and company
 * lists, quarterly reports, announcements, private-equity holders, research reports and the search
 * box. Each test builds a snapshot or row list directly and calls the static presenters, so the
 * only shared pieces are the Row helper and the Loaded timestamp.
 */
using Mivarel.Application.Funds;
using Mivarel.Presentation;

namespace Mivarel.Tests;

/// <summary>Compare, smart pick, rating / manager / company lists, reports, announcements, holders, research, search box.</summary>
public class FundsListsTests
{
    /// <summary>
    /// A rating row for the tests. The star and passive flag vary; passive rows also get a text
    /// grade. The default strategy value 502 is used unless a test passes another.
    /// </summary>
    private static FundRatingRow Row(string code, string name, int? star, bool passive = false, int? strategy = 502) =>
        new(code, name, star, "12/300", 0.1234, -0.2, 1.05, "华夏基金", "主动权益", strategy, passive, passive ? "优" : null, null);

    /// <summary>
    /// A fixed load time, so snapshots do not depend on the clock.
    /// </summary>
    private static readonly DateTimeOffset Loaded = new(2024, 1, 5, 0, 0, 0, TimeSpan.Zero);

    [Fact]
    public void Compare_highlights_the_best_finite_value_and_parses_manager_links()
    {
        // Null, NaN and infinity are skipped when picking the best value. In the second case only
        // 1.0 is finite, so its index 0 wins; with nothing finite the result is −1.
        Assert.Equal(2, FundComparePresenter.FindBestIndex([1.0, null, 3.0], preferHigher: true));
        Assert.Equal(0, FundComparePresenter.FindBestIndex([1.0, double.NaN, double.PositiveInfinity], preferHigher: true));
        Assert.Equal(-1, FundComparePresenter.FindBestIndex([null, double.NaN], preferHigher: false));
        // The uid is the run of digits after "m" in the last path part; with no digits there, the
        // result is null.
        Assert.Equal(123, FundComparePresenter.TryParseMgrUid("https://x.example/jl/m123abc"));
        Assert.Null(FundComparePresenter.TryParseMgrUid("https://x.example/jl/abc"));
        // The input is already a percentage, so 0.5 formats as "0.50%". NaN formats the same as a
        // missing value.
        Assert.Equal("0.50%", FundComparePresenter.FormatPct(0.5));
        Assert.Equal(FundComparePresenter.FormatPct(null), FundComparePresenter.FormatPct(double.NaN));
        Assert.Equal(FundCompareValueTone.Down, FundComparePresenter.ResolveTone(-0.1));
    }

    [Fact]
    public void Smart_picker_matches_sector_themes_by_lookup_or_by_name_keywords()
    {
        var rating = new FundRatingListSnapshot("2024-01-05", "v3", [Row("000001", "华夏医药健康", 4), Row("000002", "嘉实成长", 5)], Loaded);
        var companies = new FundCompanyListSnapshot(FundCompanyListSegment.Public, FundCompanyNavStatus.All, "公募", false, 0, [], null, Loaded);
        var managers = new FundManagerIndexSnapshot("2024-01-05", "F", [], Loaded);
        var changes = new FundManagerChangeSnapshot([], Loaded);
        // The filter asks only for the pharma sector theme, with no other conditions.
        var filter = new FundSmartPickFilter([], SectorThemeId: "theme-pharma");

        // Without a lookup, only the fund whose name contains the theme's keyword is picked.
        var byName = FundSmartPickPresenter.BuildResults(rating, companies, managers, changes, filter);
        Assert.Equal(["000001"], byName.Select(r => r.FundCode));

        var lookup = new FundSmartPickTdxThemeClassificationLookup(new FundSmartPickTdxThemeSnapshot("1", "2024-01-05",
            new Dictionary<string, IReadOnlyList<string>> { ["theme-pharma"] = ["000002"] },
            new Dictionary<string, IReadOnlyList<string>>(), Loaded));
        // With a lookup, its member codes are added to the name matches, giving both funds.
        var byLookup = FundSmartPickPresenter.BuildResults(rating, companies, managers, changes, filter, classificationLookup: lookup);
        Assert.Equal(["000001", "000002"], byLookup.Select(r => r.FundCode).Order());
        Assert.Equal(["000002"], lookup.GetSectorThemeMemberCodes("theme-pharma"));

        // Scaled NAVs 1_000_000 and 1_100_000 give 1.1 / 1.0 − 1 = 0.1, which is formatted as
        // "+10%" without trailing zeros.
        Assert.Equal(0.1, FundSmartPickIntervalReturnPresenter.TryComputeReturn(1_000_000, 1_100_000)!.Value, 9);
        Assert.Equal("+10%", FundSmartPickIntervalReturnPresenter.FormatIntervalReturn(0.1));
        // An empty rating list gives no results even when a theme matches.
        Assert.Empty(FundSmartPickPresenter.BuildResults(rating with { Rows = [] }, companies, managers, changes, filter));
    }

    [Fact]
    public void Rating_list_filters_by_star_and_keyword_and_leaves_passive_funds_out_of_star_filters()
    {
        var snapshot = new FundRatingListSnapshot("2024-01-05", "v3",
            [Row("AB123", "甲", 5), Row("000002", "乙", 4), Row("510300", "丙", 5, passive: true, strategy: 501)], Loaded);

        // The passive 510300 has five stars but is left out of the star filter. The keyword "ab"
        // matches "AB123" regardless of case.
        Assert.Equal(["AB123"], FundRatingListPresenter.BuildDisplayRows(snapshot, new FundRatingListFilter(Star: 5)).Select(r => r.FundCode));
        Assert.Equal(["AB123"], FundRatingListPresenter.BuildDisplayRows(snapshot, new FundRatingListFilter(Keyword: "ab")).Select(r => r.FundCode));
        Assert.Empty(FundRatingListPresenter.BuildDisplayRows(null, new FundRatingListFilter()));
    }

    [Fact]
    public void Manager_directory_ignores_an_out_of_range_star_filter()
    {
        var snapshot = new FundManagerIndexSnapshot("2024-01-05", "F",
        [
            new FundManagerIndexRow(1, "张三", "华夏", 10, 5, 3, 8, "2015-01-01", "硕士", "F"),
            new FundManagerIndexRow(2, "李四", "嘉实", 11, 3, 2, 4, "2019-01-01", "博士", "F"),
        ], Loaded);

        // Star 9 is out of range, so the filter is ignored and both managers stay.
        Assert.Equal(2, FundManagerListPresenter.BuildIndexDisplayRows(snapshot, new FundManagerIndexListFilter(Star: 9)).Count);
        // A star of 5 keeps only the manager whose row carries 5, where the other row carries 3.
        Assert.Equal(["张三"], FundManagerListPresenter.BuildIndexDisplayRows(snapshot, new FundManagerIndexListFilter(Star: 5)).Select(r => r.ManagerName));
        Assert.Equal("S", FundManagerListPresenter.ResolveUniverseCode(FundManagerUniverseFilter.PrivateS));
        Assert.Empty(FundManagerListPresenter.BuildIndexDisplayRows(null, new FundManagerIndexListFilter()));
    }

    [Fact]
    public void Company_list_filters_by_short_name_and_names_its_cache_file_by_segment_and_status()
    {
        FundCompanyRow Company(int uid, string shortName, string org) =>
            new(uid, shortName, org, "1000", "A", 100, 5, 105, 30, 5, FundCompanyListSegment.Public, FundCompanyNavStatus.All);
        var snapshot = new FundCompanyListSnapshot(FundCompanyListSegment.Public, FundCompanyNavStatus.All, "公募", true, 5,
            [Company(1, "华夏基金", "华夏基金管理有限公司"), Company(2, "嘉实基金", "嘉实基金管理有限公司")], "2023-12-31", Loaded);

        var rows = FundCompanyListPresenter.BuildDisplayRows(snapshot, new FundCompanyListFilter(Keyword: "华夏"));

        // The keyword matches only the first company's short name.
        Assert.Equal([1], rows.Select(r => r.Uid));
        Assert.Empty(FundCompanyListPresenter.BuildDisplayRows(null, new FundCompanyListFilter()));
        // The cache file name joins the segment and status enum names.
        Assert.Equal("list-Public-All.json", FundCompanyListDiskHydratePresenter.BuildFileName(FundCompanyListSegment.Public, FundCompanyNavStatus.All));
        // Hydrating from disk happens when the store is empty and the disk has rows, and not when
        // the store already has data.
        Assert.True(FundCompanyListDiskHydratePresenter.ShouldHydrate(storeEmpty: true, diskRowCount: 2));
        Assert.False(FundCompanyListDiskHydratePresenter.ShouldHydrate(storeEmpty: false, diskRowCount: 2));
    }

    [Fact]
    public void Quarterly_report_query_lists_quarter_ends_and_toggles_the_api_sort()
    {
        // From 2024-05-10, the current quarter ends later, so the list starts at the last finished
        // quarter end and goes back, newest first. A count of 0 gives an empty list.
        Assert.Equal(["2024-03-31", "2023-12-31"], FundSeasonReportPeriodPresenter.BuildQuarterEndPeriods(new DateTime(2024, 5, 10), 2));
        Assert.Empty(FundSeasonReportPeriodPresenter.BuildQuarterEndPeriods(new DateTime(2024, 5, 10), 0));
        // "stock" maps to the API field "stockPct". A newly chosen stockPct sorts descending, and
        // choosing it again flips it to ascending. Switching to "fundcode" starts ascending.
        Assert.Equal(("stockPct", "desc"), FundSeasonReportSortPresenter.Toggle("", "asc", "stock"));
        Assert.Equal(("stockPct", "asc"), FundSeasonReportSortPresenter.Toggle("stockPct", "desc", "stock"));
        Assert.Equal(("fundcode", "asc"), FundSeasonReportSortPresenter.Toggle("stockPct", "desc", "fundcode"));

        var page = new FundSeasonReportPage(FundSeasonReportKind.IndustryAllocation, "2024-03-31", 1, 50, 0, [],
            [new FundSeasonIndustryRow("000001", "华夏成长", "制造业", "50%", 50, "金融业", "10%", 10)], []);
        // The count comes only from the list matching the report kind, so the same page gives 1
        // for industry and 0 for assets.
        Assert.Equal(1, FundSeasonReportQueryCachePresenter.CountRowsForKind(page, FundSeasonReportKind.IndustryAllocation));
        Assert.Equal(0, FundSeasonReportQueryCachePresenter.CountRowsForKind(page, FundSeasonReportKind.AssetAllocation));
        // No cached entry is a miss.
        Assert.Equal(FundSeasonReportQueryCacheHit.Miss, FundSeasonReportQueryCachePresenter.Classify(null, DateTime.UtcNow));
    }

    [Fact]
    public void Announcements_filter_by_keyword_default_to_fourteen_days_and_need_a_six_character_code()
    {
        FundAnnouncementListRow Row(int jid, string title, string code) => new(jid, title, "2024-03-14 09:47:58.0", code, "名称", "", "/a");

        // The keyword matches titles, so only the dividend notice stays.
        var rows = FundAnnouncementListPresenter.BuildDisplayRows([Row(1, "华夏成长分红公告", "000001"), Row(2, "嘉实季报", "070001")], "分红");

        // The publish timestamp is cut to its date part.
        Assert.Equal("2024-03-14", rows.Single().PublishDate);
        Assert.Equal(FundAnnouncementListCopyPresenter.OtherType, rows.Single().ContentType);
        // The default range ends on the given day and starts 13 days earlier, 14 days counting
        // both ends.
        Assert.Equal(("2024-03-01", "2024-03-14"), FundAnnouncementListPresenter.ResolveDefaultDateRange(new DateOnly(2024, 3, 14)));
        // Codes are trimmed and uppercased, and must be exactly six characters, so the
        // five-character "12345" fails.
        Assert.True(FundAnnouncementListPresenter.TryNormalizeFundCode(" 00000a ", out var code));
        Assert.Equal("00000A", code);
        Assert.False(FundAnnouncementListPresenter.TryNormalizeFundCode("12345", out _));
    }

    [Fact]
    public void Private_equity_holders_view_keeps_only_changes_when_asked()
    {
        PrivatePeTimeline Timeline(string stock, string status) => new(stock, stock + "名", "P1", "产品一", "私募甲", "S00001",
            status, null, 1.5, 1000, 3, [new PrivatePePoint("2024Q1", 1.5, 1000, 3)]);
        var snapshot = new PrivatePeHoldersSnapshot("2024Q1", "4", ["2024Q1"], ["2024Q1", "2023Q4"], [2024, 2023],
            [Timeline("600519", PrivatePeHoldersCopyPresenter.Entered), Timeline("000858", "持平"), Timeline("300750", "")]);

        // The default filter takes the first year and quarter the snapshot offers.
        var filter = PrivatePeHoldersPresenter.CreateDefaultFilter(snapshot);
        Assert.Equal((2024, "2024Q1"), (filter.Year, filter.Quarter));
        Assert.Equal([2024, 2023], PrivatePeHoldersPresenter.BuildYearOptions(snapshot));
        Assert.Equal(3, PrivatePeHoldersPresenter.BuildView(snapshot, filter).StockCount);

        // Changes only keeps the row whose status is Entered. The "持平" row and the empty-status
        // row are both dropped.
        var changes = PrivatePeHoldersPresenter.BuildView(snapshot, filter with { ChangesOnly = true });
        Assert.Equal(["600519"], changes.StockRows.Select(r => r.StockCode));
    }

    [Fact]
    public void Research_reports_extract_fund_codes_and_the_article_reader_parses_lead_and_paragraph_blocks()
    {
        var source = ResearchReportListCopyPresenter.ResearchCenterSource;
        // Only row 1 is kept: it comes from the research centre source and its title starts with
        // the new-fund-review prefix. Row 2 lacks the prefix and row 3 comes from another source.
        var rows = ResearchReportListPresenter.BuildDisplayRows(
        [
            new ResearchReportListRow(1, "新基点评：华夏新锦（000123）（000124A）", source, "2024-05-06 10:00", "/r/1"),
            new ResearchReportListRow(2, "市场周报", source, "2024-05-06", "/r/2"),
            new ResearchReportListRow(3, "新基点评：外部", "其他来源", "2024-05-06", "/r/3"),
        ], ResearchReportPanelCategory.NewFundReview, "");
        Assert.Equal([1], rows.Select(r => r.Jid));
        // Codes in full-width and ASCII parentheses are both found, and the repeated code is
        // returned once.
        Assert.Equal(["000123"], ResearchReportFundCodeParser.ExtractFundCodes("华夏新锦（000123）(000123)"));
        Assert.Null(ResearchReportFundCodeParser.ResolvePrimaryFundCode("没有代码"));

        // A bold opening paragraph becomes the Lead block, and the next paragraph becomes an
        // ordinary Paragraph.
        var article = ResearchArticleHtmlParser.Parse(
            "<div class=\"article_content\"><p><b>导语：本基金值得关注。</b></p><p>正文第一段，介绍基金经理与投资策略，内容足够长以免整段替换。</p></div>", "T");
        Assert.Equal([ResearchArticleBlockKind.Lead, ResearchArticleBlockKind.Paragraph], article.Blocks.Select(b => b.Kind));
        Assert.False(article.HasComplexLayout);

        // Empty HTML keeps the given title and has no blocks. HTML without the article_content
        // container is flagged as having a complex layout.
        var empty = ResearchArticleHtmlParser.Parse("", "T");
        Assert.Equal(("T", 0), (empty.Title, empty.Blocks.Count));
        Assert.True(ResearchArticleHtmlParser.Parse("<html><body>no article</body></html>", "T").HasComplexLayout);
    }

    [Fact]
    public void Search_box_ranks_start_of_field_hits_and_an_empty_query_lists_the_catalog_order()
    {
        FundKeypadEntry[] entries = [new("000001", "华夏成长", "HXCZ"), new("110011", "易方达中小盘", "YFDZXP")];

        // "hx" matches the initials HXCZ regardless of case, "1100" matches the code, and "小盘"
        // matches inside the name.
        Assert.Equal(["000001"], FundKeypadFilterPresenter.Filter(entries, "hx").Select(e => e.Code));
        Assert.Equal(["110011"], FundKeypadFilterPresenter.Filter(entries, "1100").Select(e => e.Code));
        Assert.Equal(["110011"], FundKeypadFilterPresenter.Filter(entries, "小盘").Select(e => e.Code));
        // A blank query returns every entry in its given order.
        Assert.Equal(["000001", "110011"], FundKeypadFilterPresenter.Filter(entries, "  ").Select(e => e.Code));
    }
}
