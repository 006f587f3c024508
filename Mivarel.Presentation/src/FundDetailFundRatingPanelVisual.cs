/*
 * Immutable record holding ready-to-show strings, visibility flags and line lists for the fund
 * rating panel on the detail view. It does no calculation itself. Callers that omit the trailing
 * parameters get year history, horizon comparison, peer ring and polygon radar switched off, with
 * default titles, a zero ring percent and "---" as the centre text. The computed properties below
 * turn null lists into empty ones.
 */
using System;
using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>详情页基金评级面板（展示为主）。</summary>
public sealed record FundDetailFundRatingPanelVisual(
    string StarText,
    string MethodVersionText,
    string ReportDateText,
    string NavEndText,
    string EstablishDaysText,
    string PeerRankText,
    string StrategyTypeText,
    string PassiveLineText,
    IReadOnlyList<FundDetailFundAnalysisLine> MetricLines,
    string FlagsNoticeText,
    bool ShowRiskGapNotice,
    IReadOnlyList<FundDetailRadarBarVisual> RadarBars,
    IReadOnlyList<FundDetailFundAnalysisLine> StageLines,
    string SummaryText,
    bool ShowStarHero,
    string PassiveHeroText,
    bool ShowPassiveHero,
    string SelectionSummaryText,
    bool ShowSelectionSummary,
    string StylePrimaryText,
    string StyleSecondaryText,
    bool ShowStyleBlock,
    IReadOnlyList<string> PassiveFootnotes,
    bool ShowHoldingsTab,
    IReadOnlyList<int> AvailableHoldingsYears,
    int? PreferredHoldingsYear,
    IReadOnlyList<FundDetailFundAnalysisLine> HeroMetricTiles,
    IReadOnlyList<FundDetailFundAnalysisLine> RadarExtraLines,
    bool ShowHoldingsPreview,
    string HoldingsPreviewYearText,
    IReadOnlyList<FundDetailHoldingsMetricTile> HoldingsPreviewTiles,
    bool ShowHoldingsPreviewCta,
    IReadOnlyList<FundRatingYearHistoryVisual>? YearHistoryRows = null,
    bool ShowYearHistory = false,
    string YearHistoryTitle = "历年评级",
    IReadOnlyList<FundRatingHorizonVisual>? HorizonRows = null,
    bool ShowHorizons = false,
    string HorizonsTitle = "窗口对比",
    double PeerRingPercent = 0,
    bool ShowPeerRing = false,
    string PeerRingCenterText = "---",
    bool ShowRadarPolygon = false,
    FundDetailPolygonRadarPlan? RadarPlan = null)
{
    // When YearHistoryRows is null, this returns an empty array so views can enumerate it without
    // a null check. The stored property stays null, and ShowYearHistory is not derived from the
    // row count.
    public IReadOnlyList<FundRatingYearHistoryVisual> ResolvedYearHistoryRows =>
        YearHistoryRows ?? Array.Empty<FundRatingYearHistoryVisual>();

    /// <summary>缺失视为无时间窗口行。</summary>
    public IReadOnlyList<FundRatingHorizonVisual> ResolvedHorizonRows =>
        HorizonRows ?? Array.Empty<FundRatingHorizonVisual>();
}
