/*
 * Turns a possibly null ratings-holdings snapshot into a ready-to-render card visual in one call
 * to Build. A missing snapshot, or one with no structured sections, yields an empty-state visual
 * that has a year-based title and the shared empty message. Otherwise Build trims and formats the
 * title and report date, collects percentage tiles through AddPctTile plus an HHI tile, gathers
 * style chips, and derives rank bars from the same sections it passes through.
 */
using Mivarel.Application.Funds;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 评级持仓卡：单次构建产出 <see cref="FundDetailRatingHoldingsVisual"/>（含空态与无数据态），
/// 不落回原始 <see cref="FundRatingHoldingsSnapshot"/>。
/// </summary>
public static class FundDetailRatingHoldingsPresenter
{
    /// <summary>
    /// Expression-bodied, so the empty copy is read again on every access instead of being stored.
    /// </summary>
    public static string EmptyMessage => FundDetailEmptyCopyPresenter.RatingHoldingsEmpty;

    public static FundDetailRatingHoldingsVisual Build(
        FundRatingHoldingsSnapshot? snapshot,
        int? requestedYear = null)
    {
        // A snapshot with zero structured sections is handled like a missing one, so any metrics
        // or style labels it carries are not shown.
        if (snapshot is null || snapshot.StructuredSections.Count == 0)
        {
            var years = snapshot?.AvailableHoldingsYears ?? [];
            // A positive requestedYear wins, then the first entry of the available years, then 0.
            // For example, null with years [2023, 2022] gives 2023, and 0 selects the generic
            // untitled-year panel title.
            var fallbackYear = requestedYear is > 0
                ? requestedYear.Value
                : years.Count > 0 ? years[0] : 0;
            return new FundDetailRatingHoldingsVisual(
                PanelTitle: fallbackYear > 0
                    ? FundDetailRatingHoldingsCopyPresenter.FormatYearPanelTitle(fallbackYear)
                    : FundDetailRatingHoldingsCopyPresenter.PanelTitle,
                SubtitleText: string.Empty,
                ShowSubtitle: false,
                EmptyText: EmptyMessage,
                ShowEmpty: true,
                AvailableYears: years,
                SelectedYear: fallbackYear,
                Sections: Array.Empty<FundRatingStructuredSection>(),
                MetricTiles: Array.Empty<FundDetailHoldingsMetricTile>(),
                StyleChips: Array.Empty<string>(),
                ShowMetricsHero: false,
                RankBars: Array.Empty<FundDetailHoldingsRankBar>());
        }

        // Falls back to a title built from CalYear when the snapshot gives no usable title.
        var panelTitle = string.IsNullOrWhiteSpace(snapshot.PanelTitle)
            ? FundDetailRatingHoldingsCopyPresenter.FormatYearPanelTitle(snapshot.CalYear)
            : snapshot.PanelTitle.Trim();

        var subtitle = string.IsNullOrWhiteSpace(snapshot.ReportDate)
            ? string.Empty
            : FundDetailRatingHoldingsCopyPresenter.FormatReportDate(snapshot.ReportDate.Trim());

        var metricTiles = new List<FundDetailHoldingsMetricTile>();
        AddPctTile(metricTiles, FundDetailRatingHoldingsCopyPresenter.MetricTop10Weight, snapshot.AvgTop10WeightPct);
        AddPctTile(metricTiles, FundDetailRatingHoldingsCopyPresenter.MetricAvgTurnover, snapshot.AvgTop10TurnoverPct);
        // HHI is shown as the raw value to four decimals, with no percent scaling.
        if (snapshot.AvgHhi is { } hhi)
            metricTiles.Add(new FundDetailHoldingsMetricTile(
                FundDetailRatingHoldingsCopyPresenter.MetricHhi,
                hhi.ToString("0.0000", System.Globalization.CultureInfo.InvariantCulture)));

        var chips = new List<string>();
        if (!string.IsNullOrWhiteSpace(snapshot.StylePrimaryLabel))
            chips.Add(FundDetailRatingHoldingsCopyPresenter.FormatPrimaryStyle(snapshot.StylePrimaryLabel.Trim()));
        if (!string.IsNullOrWhiteSpace(snapshot.StyleSecondaryLabel))
            chips.Add(FundDetailRatingHoldingsCopyPresenter.FormatSecondaryStyle(snapshot.StyleSecondaryLabel.Trim()));

        // The hero area is shown only when at least one tile or one chip was produced.
        var showHero = metricTiles.Count > 0 || chips.Count > 0;
        return new FundDetailRatingHoldingsVisual(
            PanelTitle: panelTitle,
            SubtitleText: subtitle,
            ShowSubtitle: !string.IsNullOrWhiteSpace(subtitle),
            EmptyText: string.Empty,
            ShowEmpty: false,
            AvailableYears: snapshot.AvailableHoldingsYears,
            SelectedYear: snapshot.CalYear,
            Sections: snapshot.StructuredSections,
            MetricTiles: metricTiles,
            StyleChips: chips,
            ShowMetricsHero: showHero,
            RankBars: FundDetailHoldingsRankPresenter.FromSections(snapshot.StructuredSections));
    }

    /// <summary>
    /// Appends a percent tile, or nothing when the value is null, so missing metrics leave no gap.
    /// </summary>
    private static void AddPctTile(List<FundDetailHoldingsMetricTile> tiles, string label, double? value)
    {
        if (value is null) return;
        // Magnitudes up to 1 are read as fractions and multiplied by 100, and larger ones as
        // percentages already. For example, 0.35 becomes "35.00%" and 42.5 becomes "42.50%", while
        // an input of 0.5 shows as "50.00%".
        var pct = Math.Abs(value.Value) <= 1 ? value.Value * 100.0 : value.Value;
        tiles.Add(new FundDetailHoldingsMetricTile(
            label,
            pct.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + "%"));
    }
}
