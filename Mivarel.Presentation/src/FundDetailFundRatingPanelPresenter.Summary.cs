/*
 * Builds summary pieces for the rating panel: percentage tiles, passive-fund tracking lines and a
 * one-line summary joined from the available parts. Tracking error from the detail snapshot takes
 * precedence over the list row's grade text. Missing data yields empty-copy constants or "---"
 * rather than blank output.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

public static partial class FundDetailFundRatingPanelPresenter
{
    private static void AddPctTile(List<FundDetailHoldingsMetricTile> tiles, string label, double? value)
    {
        if (value is null)
        {
            return;
        }

        // Uses the magnitude to decide scaling, so -0.5 gives "-50.00%" while 1.5 stays "1.50%". A
        // null value adds no tile at all.
        var pct = Math.Abs(value.Value) <= 1 ? value.Value * 100 : value.Value;
        tiles.Add(new FundDetailHoldingsMetricTile(label, pct.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + "%"));
    }

    private static string BuildPassiveLine(FundRatingDetailSnapshot? detail, FundRatingRow? listRow)
    {
        // Detail tracking error is preferred; otherwise the list row's tracking grade is
        // formatted, even if both detail and list row are null.
        if (detail?.TrackingError1Y is { } te)
        {
            return FundDetailFundRatingPanelCopyPresenter.FormatPassiveTrackingError1Y(FormatTrackingError(te));
        }

        return FundDetailFundRatingPanelCopyPresenter.FormatPassiveTrackingGrade(
            FundRatingColumnCatalog.FormatText(listRow?.TrackingGrade));
    }

    /// <summary>
    /// Without detail, the generic passive label is shown.
    /// </summary>
    private static string BuildPassiveHero(FundRatingDetailSnapshot? detail)
    {
        if (detail is null)
        {
            return FundDetailFundRatingPanelCopyPresenter.PassiveProduct;
        }

        if (detail.TrackingError1Y is { } te)
        {
            // The benchmark suffix is omitted when no benchmark name exists, leaving only the
            // tracking error.
            var benchStr = string.IsNullOrWhiteSpace(detail.BenchmarkName)
                ? string.Empty
                : FundDetailFundRatingPanelCopyPresenter.FormatBenchmarkSuffix(detail.BenchmarkName.Trim());
            return FundDetailFundRatingPanelCopyPresenter.FormatTrackingError1YWithBench(FormatTrackingError(te), benchStr);
        }

        // With neither tracking error nor benchmark, the pending notice is shown.
        return string.IsNullOrWhiteSpace(detail.BenchmarkName)
            ? FundDetailEmptyCopyPresenter.TrackingErrorPending
            : FundDetailFundRatingPanelCopyPresenter.FormatPassiveBenchmark(detail.BenchmarkName.Trim());
    }

    private static string FormatTrackingError(double te)
    {
        var pct = Math.Abs(te) <= 1 ? te * 100 : te;
        return pct.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + "%";
    }

    private static string BuildSummaryText(
        string? starText, string peer, string passive,
        bool hasRiskGap, int radarBarCount, string? stylePrimary)
    {
        var parts = new List<string>();
        // A "---" placeholder is treated as absent so it never appears in the joined text.
        if (!string.IsNullOrWhiteSpace(passive) && passive != "---")
        {
            parts.Add(passive);
        }

        if (!string.IsNullOrWhiteSpace(stylePrimary))
        {
            parts.Add(FundDetailFundRatingPanelCopyPresenter.FormatStylePrimary(stylePrimary));
        }

        if (radarBarCount > 0)
        {
            parts.Add(FundDetailFundRatingPanelCopyPresenter.FormatRadarBarCount(radarBarCount));
        }

        if (hasRiskGap)
        {
            parts.Add(FundDetailFundRatingPanelCopyPresenter.RiskMetricsPending);
        }

        // Parts keep a fixed order: passive, style, radar count, then risk gap. For example,
        // passive text plus a style gives "A · B".
        return parts.Count > 0 ? string.Join(" · ", parts) : FundDetailEmptyCopyPresenter.RatingSummaryEmpty;
    }

    private static string FormatEstablishDays(int? days)
    {
        // Zero or negative day counts show the placeholder, just like null.
        if (days is null or <= 0)
        {
            return "---";
        }

        return FundDetailFundRatingPanelCopyPresenter.FormatDays(days.Value);
    }

    private static string FormatFlagsNotice(string? flags)
    {
        if (string.IsNullOrWhiteSpace(flags))
        {
            return string.Empty;
        }

        var trimmed = flags.Trim();
        // Any flag text containing partial_score, in any case, becomes the notice; other flags
        // pass through trimmed.
        if (trimmed.Contains("partial_score", StringComparison.OrdinalIgnoreCase))
        {
            return FundDetailEmptyCopyPresenter.PartialScoreNotice;
        }

        return trimmed;
    }
}
