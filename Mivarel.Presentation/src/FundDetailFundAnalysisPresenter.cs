/*
 * Builds the display model for the fund rating overview from a detail state, a rating row and a
 * rating detail snapshot, any of which may be null. Annual return comes only from the rating row.
 * Max drawdown and Sharpe prefer the detail snapshot and fall back to the rating row. When none of
 * these three metrics exists, a single composite-rating line with the star cell takes their place.
 * Radar bars and stage lines come from FundDetailRatingVisualBuilder, and a missing strategy or
 * benchmark text becomes "---".
 */
using System.Globalization;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>
/// Fund 五块 · 区1 评级总览 visual 封装（hero 三核心 + 5-bar + 区2 摘要）。
/// 上半三列（总评 / 区分度 / 窗口对比）独立承载；本类负责底半 + 横幅。
/// </summary>
public sealed record FundDetailFundAnalysisVisual(
    IReadOnlyList<FundDetailFundAnalysisLine> HeroLines,
    IReadOnlyList<FundDetailRadarBarVisual> RadarBars,
    IReadOnlyList<FundDetailFundAnalysisLine> StageLines,
    string StrategyText,
    string BenchmarkText);

/// <summary>横条展示行（分位 caption 一并承载，禁止 fallback 拆 Label）。</summary>
public sealed record FundDetailRadarBarVisual(
    string Label,
    double Percent,
    string Caption);

/// <summary>Fund 评级总览 visual 封装（rating + detail 双径）；原 Funds 旧混合 Presenter 已拆。</summary>
public static class FundDetailFundAnalysisPresenter
{
    /// <summary>Fund 评级总览 Presenter 工厂（当前详情快照下钻 + 持仓快照窗口），原混合 Presenter 已拆。</summary>
    public static FundDetailFundAnalysisVisual Build(
        FundDetailState? state,
        FundRatingRow? rating,
        FundRatingDetailSnapshot? detail)
    {
        var heroLines = new List<FundDetailFundAnalysisLine>();
        // CAGR is held as a fraction, and FormatPercent scales it, so 0.1234 is shown as "12.34%".
        if (rating?.Cagr is not null)
        {
            heroLines.Add(new FundDetailFundAnalysisLine(
                FundDetailFundRatingPanelCopyPresenter.AnnualReturn,
                FormatPercent(rating.Cagr),
                IsSigned: true));
        }

        // The detail snapshot wins when both sources carry a drawdown, so at most one drawdown
        // line is added.
        if (detail?.MaxDrawdown is not null)
        {
            heroLines.Add(new FundDetailFundAnalysisLine(
                FundDetailFundRatingPanelCopyPresenter.MaxDrawdown,
                FormatPercent(detail.MaxDrawdown),
                IsSigned: true));
        }
        else if (rating?.MaxDrawdown is not null)
        {
            heroLines.Add(new FundDetailFundAnalysisLine(
                FundDetailFundRatingPanelCopyPresenter.MaxDrawdown,
                FormatPercent(rating.MaxDrawdown),
                IsSigned: true));
        }

        // Sharpe is a plain ratio rather than a percent: it is shown with two decimals and no sign
        // flag, so 1.5 becomes "1.50".
        if (detail?.Sharpe is not null)
        {
            heroLines.Add(new FundDetailFundAnalysisLine(
                "Sharpe",
                detail.Sharpe.Value.ToString("0.00", CultureInfo.InvariantCulture),
                IsSigned: false));
        }
        else if (rating?.Sharpe is not null)
        {
            heroLines.Add(new FundDetailFundAnalysisLine(
                "Sharpe",
                rating.Sharpe.Value.ToString("0.00", CultureInfo.InvariantCulture),
                IsSigned: false));
        }

        // This fallback keeps the hero area from being empty. A null rating passes a null star,
        // passive false and a null tracking grade to the star formatter.
        if (heroLines.Count == 0)
        {
            heroLines.Add(new FundDetailFundAnalysisLine(
                FundDetailFundAnalysisCopyPresenter.CompositeRating,
                FundRatingColumnCatalog.FormatStarCell(
                    rating?.Star,
                    rating?.IsPassive ?? false,
                    rating?.TrackingGrade),
                IsSigned: false));
        }

        var radarBars = FundDetailRatingVisualBuilder.BuildRadarBars(rating, detail);

        var stageLines = new List<FundDetailFundAnalysisLine>();
        // The builder's sequence is copied into a new list, so the visual holds its own list.
        foreach (var line in FundDetailRatingVisualBuilder.BuildStageLines(state))
            stageLines.Add(line);

        return new FundDetailFundAnalysisVisual(
            heroLines,
            radarBars,
            stageLines,
            state?.StrategyText ?? "---",
            state?.BenchmarkText ?? "---");
    }

    /// <summary>
    /// Null gives "---". Otherwise the fraction is multiplied by 100 and formatted with the
    /// invariant culture, so -0.0512 becomes "-5.12%".
    /// </summary>
    private static string FormatPercent(double? value) =>
        value is null ? "---" : (value.Value * 100).ToString("0.00", CultureInfo.InvariantCulture) + "%";
}
