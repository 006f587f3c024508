/*
 * Tests for the analysis parts of the fund detail page: manager and company cards, other-info tabs
 * built from supplement text, report insights and peer-fund lists. Most inputs are built directly
 * as snapshot records and passed to static presenters. Only the supplement tab test goes through
 * FundDetailPresenter, using the fallback state built from a board row.
 */
using Mivarel.Application.Funds;
using Mivarel.Presentation;

namespace Mivarel.Tests;

/// <summary>Manager and company analysis, report insights and other-info tabs, peer funds.</summary>
public class FundsDetailAnalysisTests
{
    /// <summary>
    /// A fallback detail state built only from a board row, used as the base for company analysis
    /// and for the supplement merge.
    /// </summary>
    private static FundDetailState FallbackState() => new FundDetailPresenter().BuildFallback(
        new FundBoardSnapshot("000001", "华夏成长", "混合型", "偏股", "2024-01-05", "1.2345", "3.4567", "---", "---", "---"));

    /// <summary>
    /// A null star leaves out the whole tenure rating snapshot, which is how the former manager
    /// below ends up with no rating.
    /// </summary>
    private static FundManagerProfileEntry Manager(int uid, string name, int? star) => new(
        uid, name, "男", "硕士", "简介", null, "2020-01-01", null, "现任",
        star is null ? null : new FundManagerTenureRatingSnapshot(star, 0.12, -0.2, 1.1, 0.8, 0.2, "稳健", "2024-01-05"));

    [Fact]
    public void Manager_analysis_builds_cards_with_uid_and_the_picker_splits_names()
    {
        // One current manager with a rating and one former manager without one; the third list is
        // empty.
        var profile = new FundManagerProfileSnapshot([Manager(123, "张三", 4)], [Manager(77, "王五", null)], []);

        var visual = FundDetailManagerAnalysisPresenter.Build(null, profile);

        Assert.Equal(FundDetailBottomInfoContentKind.ManagerCards, visual.Content.Kind);
        var card = visual.Content.ManagerCards.Single();
        Assert.Equal("123", card.MgrUidText);
        // Matching trims the highlight text, so " 123 " still matches the card's uid "123".
        Assert.True(FundDetailManagerCardTextPresenter.MatchesHighlight(" 123 ", card));
        Assert.Equal("王五", visual.FormerCards.Single().Name);
        // The summary counts the current and former managers separately: one each here.
        Assert.Equal("现任 1 人 · 历任 1 人", visual.TeamSummaryText);

        // Every dense table row has exactly one cell per manager header.
        var table = FundDetailManagerAnalysisPresenter.BuildDenseManagerTable(visual.Content.ManagerCards, visual.FormerCards);
        Assert.Equal(FundDetailOtherInfoTableLayout.ManagerHeaders.Count, table.TableRows[0].Cells.Count);

        // Names are split on the "、" separator. The "---" placeholder gives no names, and two
        // names mean the picker is needed.
        var names = FundDetailManagerPickPresenter.SplitManagerNames("张三、李四");
        Assert.Equal(["张三", "李四"], names);
        Assert.True(FundDetailManagerPickPresenter.NeedsPicker(FundDetailManagerPickPresenter.Build(null, "张三、李四")));
        Assert.Empty(FundDetailManagerPickPresenter.SplitManagerNames("---"));
    }

    [Fact]
    public void Company_analysis_names_the_company_and_lists_related_funds()
    {
        var profile = new FundCompanyProfileSnapshot("华夏基金管理有限公司", "华夏基金", "1998-04-09", 1000, null,
            [new FundCompanyRelatedFundRow("000001", "华夏成长", "混合"), new FundCompanyRelatedFundRow("000011", "华夏大盘", "混合")],
            [], []);

        // The company name shown is the first profile field, the full registered name, not the
        // short name given second.
        var visual = FundDetailCompanyAnalysisPresenter.Build(FallbackState(), profile);

        Assert.Equal("华夏基金管理有限公司", visual.CompanyNameText);
        Assert.Equal(2, visual.RelatedFunds.Count);
        // With no dimension data in the profile, no dimension bars are built.
        Assert.Empty(visual.DimensionBars);
    }

    [Fact]
    public void Other_info_tabs_turn_supplement_text_into_tables_and_insights_skip_missing_data()
    {
        // The dividend summary's first line is a header line, and its columns are separated by two
        // spaces.
        var state = new FundDetailPresenter().BuildWithSupplement(FallbackState(), new FundDetailSupplementSnapshot(
            "张三", "股票  85.00%\n债券  10.00%", "制造业  50.00%", "贵州茅台  9.00%",
            DividendSummary: "公告日  权益登记日  除息日  每份派息  红利发放日\n2024-01-05  2024-01-08  2024-01-08  0.0500  2024-01-10"));

        var dividend = FundDetailTrendOtherInfoTabPresenter.BuildStructuredContent(
            FundDetailTrendOtherInfoTab.Dividend, state, null, null, null);
        Assert.Equal(FundDetailBottomInfoContentKind.Table, dividend.Kind);
        // Only the data line becomes a table row; the header line is not returned as a row.
        Assert.Equal(["2024-01-05", "2024-01-08", "2024-01-08", "0.0500", "2024-01-10"], dividend.TableRows.Single().Cells);

        var asset = FundDetailTrendOtherInfoTabPresenter.BuildStructuredContent(
            FundDetailTrendOtherInfoTab.AssetAllocation, state, null, null, null);
        Assert.Equal(2, asset.TableRows.Count);
        Assert.Equal(FundDetailOtherInfoTableLayout.AssetAllocationColumns.Count, asset.TableRows[0].Cells.Count);

        // With no report lines and no period, the lines fall back to the allocation text, split
        // into a label and a value.
        var lines = FundDetailReportSelectionPresenter.ResolveLines([], null, state.AllocationText, "暂无");
        Assert.Equal(("股票", "85.00%"), (lines[0].LabelText, lines[0].ValueText));
        var report = new FundDetailReportSummary("2023-12-31", null) { Lines = lines };
        // The asset insight for the two disclosed lines starts with the count sentence for 2.
        Assert.StartsWith(FundDetailAllocationInsightCopyPresenter.FormatDiscloseAssetCount(2), FundDetailAllocationInsightPresenter.BuildAsset(report));

        // With no report, the holding insight is an empty string, not null.
        Assert.Equal(string.Empty, FundDetailHoldingInsightPresenter.Build(null));
    }

    [Fact]
    public void Holdings_tab_heads_the_stock_share_column_after_what_fills_it()
    {
        var holdings = new FundDetailReportSummary("2024-06-30", null) { Lines = [new("1", "贵州茅台", "9.50%", CodeText: "600519")] };
        var assets = new FundDetailReportSummary("2024-06-30", null) { Lines = [new("1", "股票", "88.50%")] };

        // The holdings tab is built from report lists alone, with no detail state.
        var tab = FundDetailTrendOtherInfoTabPresenter.BuildStructuredContent(
            FundDetailTrendOtherInfoTab.Holdings, null, null, null, null, assetReports: [assets], holdingReports: [holdings]);

        var column = tab.TableHeaders.ToList().IndexOf("占股票投资比");
        Assert.Equal(6, column);
        // The stock-investment share is the holding's 9.50% over the stock allocation of 88.50%
        // from the asset report with the same date: 9.50 / 88.50 ≈ 10.73%.
        Assert.Equal("10.73%", tab.TableRows.Single().Cells[column]);
        Assert.DoesNotContain("占流通股比", tab.TableHeaders);
    }

    [Fact]
    public void Peer_funds_of_the_same_type_exclude_the_current_fund_and_money_funds()
    {
        var catalog = new FundsFakeCatalog(new()
        {
            ["000001"] = ("华夏成长", "股票型"),
            ["000002"] = ("甲股票", "股票型"),
            ["000003"] = ("乙股票", "股票型"),
            ["000004"] = ("丙货币", FundDetailPeerFundsCopyPresenter.MoneyType),
            ["000005"] = ("丁债券", "债券型"),
        });

        // The bond fund is dropped for its type and the money fund for being a money fund. The
        // current fund 000001 is dropped as well, which leaves the two stock funds.
        var peers = FundDetailPeerFundsPresenter.BuildSameType("000001", "股票型", catalog, null, null);

        Assert.Equal(["000002", "000003"], peers.Select(p => p.Code).Order());
        // Asking for peers of the money type returns nothing, and so does a blank type.
        Assert.Empty(FundDetailPeerFundsPresenter.BuildSameType("000004", FundDetailPeerFundsCopyPresenter.MoneyType, catalog, null, null));
        Assert.Empty(FundDetailPeerFundsPresenter.BuildSameType("000001", " ", catalog, null, null));
    }
}
