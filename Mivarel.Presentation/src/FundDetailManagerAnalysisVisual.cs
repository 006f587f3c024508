namespace Mivarel.Presentation;

/// <summary>
/// “基金经理分析”页签视图：现任经理卡片（在 Content 中）、历任经理、头部指标与星级。
/// </summary>
public sealed record FundDetailManagerAnalysisVisual(
    string ManagerNameText,
    string TeamSummaryText,
    string FormerSectionTitle,
    string FormerOverviewText,
    FundDetailBottomInfoContent Content,
    IReadOnlyList<FundDetailBottomInfoManagerCard> FormerCards,
    IReadOnlyList<FundDetailHoldingsMetricTile> HeroMetrics,
    string HeroStarText);
