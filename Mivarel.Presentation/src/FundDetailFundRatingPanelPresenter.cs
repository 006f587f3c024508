/*
 * Defines the view records for the rating panel's year history and horizon table, plus the fixed
 * horizon order. It also builds one year-history visual per snapshot row, in input order. Each
 * year visual reuses the shared peer-bar and peer-rank helpers and combines the primary and
 * secondary style labels into de-duplicated tags.
 */
using System.Collections.Generic;
using System.Globalization;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

public sealed record FundRatingYearHistoryVisual(
    string YearText,
    string StarText,
    string PeerText,
    IReadOnlyList<string> StyleTags,
    string ReportDateText,
    double PeerBarRatio = 0,
    bool ShowPeerBar = false,
    string StyleCaption = "");

public sealed record FundRatingHorizonVisual(
    string HorizonText,
    string CagrText,
    string CagrBrushHex,
    string DrawdownText,
    string DrawdownBrushHex,
    string SharpeText,
    string VolatilityText,
    bool IsOverall,
    double CagrBarRatio = 0,
    double DrawdownBarRatio = 0);

public static partial class FundDetailFundRatingPanelPresenter
{
    /// <summary>
    /// This array sets both which horizon keys are shown and their display order; keys are matched
    /// case-insensitively against snapshot rows.
    /// </summary>
    private static readonly (string Key, string Label)[] HorizonLabels =
    {
        ("overall", FundDetailFundRatingPanelCopyPresenter.Overall),
        ("1y", FundDetailFundRatingPanelCopyPresenter.Near1Y),
        ("3y", FundDetailFundRatingPanelCopyPresenter.Near3Y),
        ("5y", FundDetailFundRatingPanelCopyPresenter.Near5Y),
        ("6m", FundDetailFundRatingPanelCopyPresenter.Near6M)
    };

    private static IReadOnlyList<FundRatingYearHistoryVisual> BuildYearHistory(FundRatingDetailSnapshot? detail)
    {
        if (detail is null || detail.YearHistoryRows.Count == 0)
        {
            return Array.Empty<FundRatingYearHistoryVisual>();
        }

        var visuals = new List<FundRatingYearHistoryVisual>(detail.YearHistoryRows.Count);
        foreach (var row in detail.YearHistoryRows)
        {
            var tags = new List<string>();
            AddStyleTag(tags, row.StylePrimaryLabel);
            AddStyleTag(tags, row.StyleSecondaryLabel);

            // Null stars or stars outside 1–5 show the placeholder instead of glyphs.
            var starText = row.Star is >= 1 and <= 5
                ? FundRatingColumnCatalog.FormatStarGlyphs(row.Star)
                : "---";
            var (peerBarRatio, showPeerBar) = ResolvePeerBar(row.PeerPct);
            visuals.Add(new FundRatingYearHistoryVisual(
                row.CalYear.ToString(CultureInfo.InvariantCulture),
                starText,
                FormatPeerRank(row.PeerPct, row.PeerCount, null),
                tags,
                string.IsNullOrWhiteSpace(row.RatingReportDate)
                    ? "---"
                    : row.RatingReportDate.Trim(),
                peerBarRatio,
                showPeerBar,
                tags.Count > 0 ? tags[0] : string.Empty));
        }

        return visuals;
    }

    /// <summary>
    /// Blank labels are skipped, and labels are trimmed before an ordinal duplicate check.
    /// Identical primary and secondary styles therefore yield a single tag.
    /// </summary>
    private static void AddStyleTag(List<string> tags, string? label)
    {
        if (string.IsNullOrWhiteSpace(label))
        {
            return;
        }

        var trimmed = label.Trim();
        if (!tags.Contains(trimmed, StringComparer.Ordinal))
        {
            tags.Add(trimmed);
        }
    }
}
