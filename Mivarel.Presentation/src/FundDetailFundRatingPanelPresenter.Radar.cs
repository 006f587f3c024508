/*
 * Builds the horizon table and peer visuals for the rating panel. Horizon rows are matched to the
 * fixed HorizonLabels order, then their CAGR and drawdown bars are scaled against one shared
 * maximum. That keeps bar lengths comparable across rows and between the two metrics. The peer
 * helpers apply the same fraction-or-percent rule as the formatting helpers.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

public static partial class FundDetailFundRatingPanelPresenter
{
    private static IReadOnlyList<FundRatingHorizonVisual> BuildHorizons(FundRatingDetailSnapshot? detail)
    {
        if (detail is null || detail.HorizonRows.Count == 0)
        {
            return Array.Empty<FundRatingHorizonVisual>();
        }

        // The first row wins for each trimmed key, compared case-insensitively; blank horizons and
        // later duplicates are dropped.
        var lookup = new Dictionary<string, FundRatingHorizonRow>(StringComparer.OrdinalIgnoreCase);
        foreach (var row in detail.HorizonRows)
        {
            if (!string.IsNullOrWhiteSpace(row.Horizon) && !lookup.ContainsKey(row.Horizon.Trim()))
            {
                lookup[row.Horizon.Trim()] = row;
            }
        }

        var orderedRows = new List<(string Label, FundRatingHorizonRow Row, bool IsOverall)>();
        // Display order comes from HorizonLabels, and horizons not listed there are never shown.
        foreach (var item in HorizonLabels)
        {
            if (!lookup.TryGetValue(item.Key, out var row))
            {
                continue;
            }

            orderedRows.Add((item.Label, row, string.Equals(item.Key, "overall", StringComparison.OrdinalIgnoreCase)));
        }

        // A single maximum covers both CAGR and drawdown magnitudes. With CAGR 0.2 and drawdown
        // -0.4 the maximum is 0.4, so the bars become 0.5 and 1.0.
        var maxMagnitude = 0.0;
        foreach (var item in orderedRows)
        {
            var row = item.Row;
            if (row.Cagr is not null)
            {
                maxMagnitude = Math.Max(maxMagnitude, Math.Abs(row.Cagr.Value));
            }

            if (row.MaxDrawdown is not null)
            {
                maxMagnitude = Math.Max(maxMagnitude, Math.Abs(row.MaxDrawdown.Value));
            }
        }

        // Falls back to 1 when every value is null or zero, which avoids dividing by zero; every
        // ratio is then 0.
        if (maxMagnitude <= 0)
        {
            maxMagnitude = 1;
        }

        var visuals = new List<FundRatingHorizonVisual>();
        foreach (var item in orderedRows)
        {
            var row = item.Row;
            visuals.Add(new FundRatingHorizonVisual(
                item.Label,
                FormatPercent(row.Cagr),
                SignedBrushHex(row.Cagr),
                FormatPercent(row.MaxDrawdown),
                SignedBrushHex(row.MaxDrawdown),
                FormatNumber(row.Sharpe),
                FormatPercent(row.Volatility),
                item.IsOverall,
                row.Cagr is null ? 0 : Math.Clamp(Math.Abs(row.Cagr.Value) / maxMagnitude, 0, 1),
                row.MaxDrawdown is null ? 0 : Math.Clamp(Math.Abs(row.MaxDrawdown.Value) / maxMagnitude, 0, 1)));
        }

        return visuals;
    }

    /// <summary>
    /// NaN or infinite percentiles hide the bar. For example, 0.25 and 25 both give 0.25, and 150
    /// clamps to 1.
    /// </summary>
    private static (double Ratio, bool Show) ResolvePeerBar(double? peerPct)
    {
        if (peerPct is null || !double.IsFinite(peerPct.Value))
        {
            return (0, false);
        }

        var pct = peerPct.Value <= 1 ? peerPct.Value * 100 : peerPct.Value;
        return (Math.Clamp(pct / 100, 0, 1), true);
    }

    /// <summary>
    /// Unlike FormatPeerRank, the numeric percentile takes precedence over list text here, and the
    /// ring is clamped to 0–100.
    /// </summary>
    private static (double Pct, bool Show, string TopText) ResolvePeerRing(
        double? peerPct,
        int? peerCount,
        string? listPeerText)
    {
        if (peerPct is not null)
        {
            var pct = peerPct.Value <= 1 ? peerPct.Value * 100 : peerPct.Value;
            pct = Math.Clamp(pct, 0, 100);
            var topText = FundDetailFundRatingPanelCopyPresenter.FormatTopPercent(pct);
            return (pct, true, topText);
        }

        // List text only sets the label, trimmed; the ring stays hidden because it has no number
        // to draw.
        if (!string.IsNullOrWhiteSpace(listPeerText))
        {
            var topText = listPeerText.Trim();
            return (0, false, topText);
        }

        return (0, false, "---");
    }

    /// <summary>
    /// Positive and negative values get distinct brushes, while null, NaN and exactly zero share
    /// the neutral one.
    /// </summary>
    private static string SignedBrushHex(double? value)
    {
        if (value is null || double.IsNaN(value.Value))
        {
            return "#FFA0A0A0";
        }

        if (value.Value > 0)
        {
            return "#FFE07070";
        }

        if (value.Value < 0)
        {
            return "#FF6BCB77";
        }

        return "#FFA0A0A0";
    }
}
