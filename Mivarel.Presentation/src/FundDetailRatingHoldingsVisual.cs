/*
 * Defines the immutable record that Build returns. Its Show flags tell the view whether to render
 * the subtitle, empty text and metrics hero.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>评级详情持仓卡可直接消费的画像；含标题烘焙与空/无数据语义。</summary>
public sealed record FundDetailRatingHoldingsVisual(
    string PanelTitle,
    string SubtitleText,
    bool ShowSubtitle,
    string EmptyText,
    bool ShowEmpty,
    IReadOnlyList<int> AvailableYears,
    int SelectedYear,
    IReadOnlyList<FundRatingStructuredSection> Sections,
    IReadOnlyList<FundDetailHoldingsMetricTile> MetricTiles,
    IReadOnlyList<string> StyleChips,
    bool ShowMetricsHero,
    /// <summary>TOP10 集中度 / TOP10 换手 / 风格分布条数据（后端 RANKS 消费）；由 Presenter 从 <c>StructuredSections</c> 派生。</summary>
    IReadOnlyList<FundDetailHoldingsRankBar>? RankBars = null)
{
    /// <summary>
    /// Maps a null RankBars to an empty array, so consumers can enumerate it without a null check.
    /// </summary>
    public IReadOnlyList<FundDetailHoldingsRankBar> ResolvedRankBars =>
        RankBars ?? Array.Empty<FundDetailHoldingsRankBar>();
}
