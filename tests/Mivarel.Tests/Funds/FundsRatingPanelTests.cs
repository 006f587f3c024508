/*
 * Checks how the rating panel and related presenters turn a rating detail snapshot or a list row
 * into display text, flags and chart data. It also checks how holdings table sections become
 * ranked weight bars. The shared Detail factory supplies one full snapshot, and each test varies
 * it through the flags argument or a with-expression.
 */
using Mivarel.Application.Funds;
using Mivarel.Presentation;

namespace Mivarel.Tests;

/// <summary>Rating panel (through the rating-panel Build) and holdings panels.</summary>
public class FundsRatingPanelTests
{
    /// <summary>
    /// The default partial_score flag drives the partial-score notice. Star count 4, peer count
    /// 200, five axis percentiles, one year-history row and two horizon rows feed the star, peer
    /// ring, radar and horizon assertions below.
    /// </summary>
    private static FundRatingDetailSnapshot Detail(string? flags = "partial_score") => new(
        "000001", 4, 0.82, 0.1, 0.12, -0.3, 1.2, 1.5, 0.18, "v3", "2024-01-05", "2024-01-05", "混合型", flags, 3650,
        AxisReturnPct: 80, AxisVolPct: 30, AxisDrawdownPct: 50, AxisRiskAdjPct: 70, AxisSortinoPct: 60,
        CalYear: 2023, StylePrimaryLabel: "大盘成长", PeerCount: 200, AvgTop10WeightPct: 0.45,
        AvailableHoldingsYears: [2022, 2023],
        YearHistory: [new FundRatingYearHistoryRow(2023, 4, 0.8, 0.25, 180, "大盘成长", "", "ok", "2023-12-31")],
        Horizons: [new FundRatingHorizonRow("1y", 0.06, -0.1, 0.5, 0.6, 0.2), new FundRatingHorizonRow("overall", 0.12, -0.3, 1.2, 1.5, 0.18)]);

    [Fact]
    public void Rating_panel_builds_star_peer_rank_radar_horizons_and_holdings_preview()
    {
        var panel = FundDetailFundRatingPanelPresenter.Build(null, null, Detail());

        Assert.Equal("★★★★☆ 4星", panel.StarText);
        Assert.Equal("前 10%（200 只）", panel.PeerRankText);
        Assert.True(panel.ShowPeerRing);
        // The expected ring value of 10 matches the 前 10% in the peer rank text; the third
        // argument is the decimal precision of the comparison.
        Assert.Equal(10, panel.PeerRingPercent, 9);
        Assert.Equal(5, panel.RadarBars.Count);
        Assert.True(panel.ShowRadarPolygon);
        Assert.Equal(FundDetailEmptyCopyPresenter.PartialScoreNotice, panel.FlagsNoticeText);
        Assert.False(panel.ShowRiskGapNotice);
        Assert.Equal("风格 大盘成长 · 五轴分位 5 项", panel.SummaryText);
        Assert.Equal("3650 天", panel.EstablishDaysText);
        Assert.Equal(2023, panel.PreferredHoldingsYear);
        // Horizons are supplied as 1y then overall, yet the resolved rows are expected with 综合
        // first, so the presenter sets its own order.
        Assert.Equal(["综合", "近1年"], panel.ResolvedHorizonRows.Select(h => h.HorizonText));
        Assert.Equal("★★★★☆", panel.ResolvedYearHistoryRows.Single().StarText);
        // AvgTop10WeightPct of 0.45 is expected to show as 45.00%, so the value is treated as a
        // fraction of one.
        Assert.Equal("45.00%", panel.HoldingsPreviewTiles.Single().Value);
        Assert.True(panel.ShowStarHero);
    }

    [Fact]
    public void Native_radar_goes_through_the_panel_and_a_passive_list_row_without_detail_shows_tracking()
    {
        // Clearing the flags and the four risk metrics is expected to produce the risk-gap notice
        // instead of the partial-score one. The star text and the radar polygon remain.
        var native = FundDetailNativeRadarPresenter.Build(null, null, Detail(flags: null) with { Sharpe = null, Sortino = null, Volatility = null, MaxDrawdown = null });
        Assert.Equal("★★★★☆ 4星", native.StarsText);
        Assert.Equal(FundDetailEmptyCopyPresenter.RiskGapNotice, native.GapNoticeText);
        Assert.True(native.ShowRadarPolygon);

        var passiveRow = new FundRatingRow("510300", "沪深300ETF联接", null, null, 0.05, -0.2, 0.4, "华泰柏瑞", "指数型", 501, true, "优", "510300");
        // With no detail and a passive row whose star fields are null, the panel is expected to
        // build tracking text from the row's 优 grade and to show no radar data.
        var passive = FundDetailFundRatingPanelPresenter.Build(null, passiveRow, null);
        Assert.Equal("跟踪优", passive.StarText);
        Assert.Equal("被动型 / 跟踪 优", passive.PassiveLineText);
        Assert.True(passive.ShowPassiveHero);
        Assert.Equal(FundDetailFundRatingPanelCopyPresenter.PassiveProduct, passive.PassiveHeroText);
        Assert.False(passive.ShowRadarPolygon);
        Assert.Empty(passive.RadarBars);
    }

    [Fact]
    public void Holdings_rank_skips_tables_without_a_weight_column_and_normalises_to_the_largest_weight()
    {
        IReadOnlyList<IReadOnlyList<string>> rows = [["贵州茅台", "40.00", "+1.2"], ["五粮液", "20.00", "-0.5"], ["泸州老窖", "10.00", "0"]];
        var bars = FundDetailHoldingsRankPresenter.FromSections(
        [
            new FundRatingStructuredSection("table", null, null, ["股票名称", "市值"], rows),
            new FundRatingStructuredSection("table", null, null, ["股票名称", "占比(%)", "涨跌"], rows),
        ]);

        // The first section has no 占比 column and is skipped. The second section's weights of 40,
        // 20 and 10 are divided by the largest, 40, giving 1.0, 0.5 and 0.25.
        Assert.Equal([1.0, 0.5, 0.25], bars.Select(b => b.BarRatio));
        // Brush colour follows the sign of the change column: +1.2 gets the first brush, -0.5 the
        // second, and 0 gets no brush.
        Assert.Equal(["#FFE07070", "#FF6BCB77", null], bars.Select(b => b.BarBrushHex));
        Assert.Empty(FundDetailHoldingsRankPresenter.FromSections([]));
        IReadOnlyList<IReadOnlyList<string>> withBlankName = [.. rows, [null!, "5.00", "0"]];
        // A row whose name cell is null is expected to be dropped, leaving only the three named
        // rows.
        Assert.Equal(3, FundDetailHoldingsRankPresenter.FromSections([new("table", null, null, ["股票名称", "占比(%)"], withBlankName)]).Count);
    }
}
