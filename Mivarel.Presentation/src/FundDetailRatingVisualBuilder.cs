/*
 * Builds the visual models for a fund's rating detail: radar axis bars with tiered wording, stage
 * return lines taken from the detail state, and company quality bars. All methods are static and
 * keep no state. Labels come from FundDetailRatingVisualCopyPresenter, and a null input gives an
 * empty list rather than null.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

public static class FundDetailRatingVisualBuilder
{
    /// <summary>
    /// The rating argument is not read; bars come only from detail. Axes are added in a fixed
    /// order, and any missing or NaN axis is skipped, so the list can hold fewer than five bars.
    /// </summary>
    public static IReadOnlyList<FundDetailRadarBarVisual> BuildRadarBars(
        FundRatingRow? rating,
        FundRatingDetailSnapshot? detail)
    {
        if (detail is null || !detail.HasRadarAxes)
        {
            return [];
        }

        var bars = new List<FundDetailRadarBarVisual>(5);
        AddAxisBar(bars, FundDetailRatingVisualCopyPresenter.Return, detail.AxisReturnPct);
        AddAxisBar(bars, FundDetailRatingVisualCopyPresenter.Volatility, detail.AxisVolPct);
        AddAxisBar(bars, FundDetailRatingVisualCopyPresenter.Drawdown, detail.AxisDrawdownPct);
        AddAxisBar(bars, FundDetailRatingVisualCopyPresenter.RiskAdj, detail.AxisRiskAdjPct);
        AddAxisBar(bars, "Sortino", detail.AxisSortinoPct);
        return bars;
    }

    private static void AddAxisBar(List<FundDetailRadarBarVisual> bars, string label, double? axisPct)
    {
        if (axisPct is null || double.IsNaN(axisPct.Value))
        {
            return;
        }

        // Values are clamped before they set both the bar width and the text, so 123.4 shows as
        // "100.0%".
        var percent = Math.Clamp(axisPct.Value, 0, 100);
        var interpretation = InterpretRadarAxis(label, percent);
        bars.Add(new FundDetailRadarBarVisual(
            label,
            percent,
            $"{percent:0.0}% · {interpretation}"));
    }

    /// <summary>
    /// Below 40 is the low tier, above 60 is the high tier, and 40 and 60 themselves are Medium.
    /// Only the Return axis uses the stronger and weaker words; every other axis uses larger and
    /// smaller. For example, 39.9 reads Weaker on Return and Smaller on Volatility.
    /// </summary>
    private static string InterpretRadarAxis(string label, double percent)
    {
        var isReturn = string.Equals(label, FundDetailRatingVisualCopyPresenter.Return, StringComparison.Ordinal);
        if (percent < 40)
        {
            return isReturn ? FundDetailRatingVisualCopyPresenter.Weaker : FundDetailRatingVisualCopyPresenter.Smaller;
        }

        if (percent <= 60)
        {
            return FundDetailRatingVisualCopyPresenter.Medium;
        }

        return isReturn ? FundDetailRatingVisualCopyPresenter.Stronger : FundDetailRatingVisualCopyPresenter.Larger;
    }

    /// <summary>
    /// Lines come in fixed period order from week to five years, and periods without a value are
    /// left out.
    /// </summary>
    public static IReadOnlyList<FundDetailFundAnalysisLine> BuildStageLines(FundDetailState? state)
    {
        if (state is null)
        {
            return [];
        }

        var lines = new List<FundDetailFundAnalysisLine>();
        AddStage(lines, FundDetailRatingVisualCopyPresenter.RiseWeek, state.WeekCompareText);
        AddStage(lines, FundDetailRatingVisualCopyPresenter.RiseMonth, state.MonthCompareText);
        AddStage(lines, FundDetailRatingVisualCopyPresenter.RiseQuarter, state.QuarterRiseText);
        AddStage(lines, FundDetailRatingVisualCopyPresenter.RiseHalfYear, state.HalfYearRiseText);
        AddStage(lines, FundDetailRatingVisualCopyPresenter.RiseYear, state.YearRiseText);
        AddStage(lines, FundDetailRatingVisualCopyPresenter.RiseYtd, state.ThisYearRiseText);
        AddStage(lines, FundDetailRatingVisualCopyPresenter.Rise2Y, state.TwoYearRiseText);
        AddStage(lines, FundDetailRatingVisualCopyPresenter.Rise3Y, state.ThreeYearRiseText);
        AddStage(lines, FundDetailRatingVisualCopyPresenter.Rise5Y, state.FiveYearRiseText);
        return lines;
    }

    /// <summary>
    /// Always returns six bars, one per dimension, even when some scores are missing.
    /// </summary>
    public static IReadOnlyList<FundDetailRadarBarVisual> BuildCompanyDimensionBars(FundCompanyQualityProfileSnapshot? quality)
    {
        if (quality is null)
        {
            return [];
        }

        return
        [
            BuildCompanyScoreBar(FundDetailRatingVisualCopyPresenter.Product, quality.ProductScore),
            BuildCompanyScoreBar(FundDetailRatingVisualCopyPresenter.Manager, quality.ManagerScore),
            BuildCompanyScoreBar(FundDetailRatingVisualCopyPresenter.Coverage, quality.CoverageScore),
            BuildCompanyScoreBar(FundDetailRatingVisualCopyPresenter.LineBalance, quality.LineBalanceScore),
            BuildCompanyScoreBar(FundDetailRatingVisualCopyPresenter.TeamStability, quality.TeamStabilityScore),
            BuildCompanyScoreBar(FundDetailRatingVisualCopyPresenter.RiskControl, quality.RiskControlScore)
        ];
    }

    /// <summary>
    /// A missing score gives a zero-width bar labelled "---". Scores up to 5 are read on a 0 to 5
    /// scale and scaled to percent: 3.7 gives a 74 bar labelled "3.70". Scores above 5 are taken as
    /// percents already, so 82 shows as "82.0%".
    /// </summary>
    private static FundDetailRadarBarVisual BuildCompanyScoreBar(string label, double? score)
    {
        if (score is null)
        {
            return new FundDetailRadarBarVisual(label, 0, "---");
        }

        var raw = score.Value;
        if (raw > 5)
        {
            var pct = Math.Clamp(raw, 0, 100);
            return new FundDetailRadarBarVisual(label, pct, $"{pct:0.0}%");
        }

        var platformPct = Math.Clamp(raw / 5 * 100, 0, 100);
        return new FundDetailRadarBarVisual(label, platformPct, raw.ToString("0.00"));
    }

    private static void AddStage(List<FundDetailFundAnalysisLine> lines, string label, string? value)
    {
        // The "---" check runs on the untrimmed value, and only kept values are trimmed for
        // display.
        if (string.IsNullOrWhiteSpace(value) || value == "---")
        {
            return;
        }

        lines.Add(new FundDetailFundAnalysisLine(label, value.Trim(), true, null));
    }
}
