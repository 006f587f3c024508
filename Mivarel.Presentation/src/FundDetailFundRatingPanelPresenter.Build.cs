/*
 * Builds the fund rating panel. Most values come from the detail snapshot, with the list row as
 * the fallback, while the strategy type name prefers the list row. Each value is formatted once
 * and then feeds several parts of the visual: the headline tiles seed the metric list, the star
 * and peer texts feed the summary, and the preferred holdings year drives the snapshot caption. A
 * missing number adds no line. Blank strings become null through Trimmed, so each ?? chain falls
 * through to its next source.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

public static partial class FundDetailFundRatingPanelPresenter
{
    /// <summary>
    /// Assembles the rating panel from the per-fund detail (preferred) and the session-cached list
    /// row (fallback for star, peer text, metrics and passive tracking). Passive funds show the
    /// tracking hero instead of the star hero.
    /// </summary>
    public static FundDetailFundRatingPanelVisual Build(
        FundDetailState? state,
        FundRatingRow? listRow,
        FundRatingDetailSnapshot? detail)
    {
        // The fund counts as passive if either source says so; a null source counts as not
        // passive.
        var isPassive = (detail?.IsPassive ?? false) || (listRow?.IsPassive ?? false);
        var starText = FundRatingColumnCatalog.FormatStarCell(detail?.Star ?? listRow?.Star, isPassive, listRow?.TrackingGrade);
        var peerRankText = FormatPeerRank(detail?.PeerPct, detail?.PeerCount, listRow?.PeerRankText);
        var (peerRingPct, showPeerRing, peerRingText) = ResolvePeerRing(detail?.PeerPct, detail?.PeerCount, listRow?.PeerRankText);
        // Active funds get the "---" placeholder instead of a passive line.
        var passiveLine = isPassive ? BuildPassiveLine(detail, listRow) : "---";

        // The detail value wins, and the list row fills in only for a null, not for a zero.
        var cagr = detail?.Cagr ?? listRow?.Cagr;
        var maxDrawdown = detail?.MaxDrawdown ?? listRow?.MaxDrawdown;
        var sharpe = detail?.Sharpe ?? listRow?.Sharpe;
        var heroTiles = new List<FundDetailFundAnalysisLine>();
        // Return and drawdown are signed and get a sign brush, while Sharpe gets none.
        AddLine(heroTiles, FundDetailFundRatingPanelCopyPresenter.AnnualReturn, cagr, FormatPercent(cagr), true);
        AddLine(heroTiles, FundDetailFundRatingPanelCopyPresenter.MaxDrawdown, maxDrawdown, FormatPercent(maxDrawdown), true);
        AddLine(heroTiles, "Sharpe", sharpe, FormatNumber(sharpe), false);

        // The metric list starts as a copy of the hero tiles, so it repeats them before adding
        // volatility and Sortino.
        var metricLines = new List<FundDetailFundAnalysisLine>(heroTiles);
        AddLine(metricLines, FundDetailFundRatingPanelCopyPresenter.Volatility, detail?.Volatility, FormatPercent(detail?.Volatility), false);
        AddLine(metricLines, "Sortino", detail?.Sortino, FormatNumber(detail?.Sortino), false);

        var radarExtraLines = new List<FundDetailFundAnalysisLine>();
        AddLine(radarExtraLines, FundDetailFundRatingPanelCopyPresenter.CompositeScore, detail?.Composite, FormatNumber(detail?.Composite), false);

        var radarBars = FundDetailRatingVisualBuilder.BuildRadarBars(listRow, detail);
        // The polygon is shown only when the detail reports radar axes, but the radar plan is
        // built either way from axes that may be null.
        var showRadarPolygon = detail?.HasRadarAxes ?? false;
        var radarPlan = FundDetailPolygonRadarPresenter.Build(
            detail?.AxisReturnPct, detail?.AxisVolPct, detail?.AxisDrawdownPct, detail?.AxisRiskAdjPct, detail?.AxisSortinoPct);

        var hasRiskGap = detail?.HasRiskGap ?? false;
        // The label field is tried before the plain field, and both blank give an empty string;
        // the visibility flags below test Length > 0.
        var stylePrimary = Trimmed(detail?.StylePrimaryLabel) ?? Trimmed(detail?.StylePrimary) ?? string.Empty;
        var styleSecondary = Trimmed(detail?.StyleSecondaryLabel) ?? Trimmed(detail?.StyleSecondary) ?? string.Empty;
        var selectionSummary = Trimmed(detail?.SelectionSummary) ?? string.Empty;

        // The preferred holdings year is the rating's own calendar year when it has holdings,
        // otherwise the latest year on offer.
        var holdingsYears = detail?.HoldingsYears ?? Array.Empty<int>();
        // With years {A, B} where B > A, a CalYear of A picks A, while a CalYear of null or one
        // outside the list picks B; an empty list gives null. A non-empty list implies detail is
        // not null, which the ! relies on.
        int? preferredYear = holdingsYears.Count == 0
            ? null
            : detail!.CalYear is { } calYear && holdingsYears.Contains(calYear) ? calYear : holdingsYears.Max();
        // The tab shows when annual holdings are flagged or any year exists; this flag is passed
        // twice into the visual.
        var showHoldingsTab = (detail?.HasAnnualHoldings ?? false) || holdingsYears.Count > 0;
        var holdingsTiles = new List<FundDetailHoldingsMetricTile>();
        // Whether any tile ends up in holdingsTiles decides the tiles' visibility flag below.
        AddPctTile(holdingsTiles, FundDetailFundRatingPanelCopyPresenter.Top10Weight, detail?.AvgTop10WeightPct);
        AddPctTile(holdingsTiles, FundDetailFundRatingPanelCopyPresenter.AvgTurnover, detail?.AvgTop10TurnoverPct);

        var yearHistory = BuildYearHistory(detail);
        var horizons = BuildHorizons(detail);

        // Passive funds prefer PassiveNavEnd over NavEnd. The type text is the passive label, or
        // else the list row's strategy name, the detail's CategoryL1, and finally the active
        // label. The star hero shows only for active funds and the passive hero only for passive
        // ones.
        return new FundDetailFundRatingPanelVisual(
            starText,
            FundRatingColumnCatalog.FormatText(detail?.MethodVersion),
            FundRatingColumnCatalog.FormatText(detail?.ReportDate),
            FundRatingColumnCatalog.FormatText(isPassive ? detail?.PassiveNavEnd ?? detail?.NavEnd : detail?.NavEnd),
            FormatEstablishDays(detail?.EstablishDays),
            peerRankText,
            isPassive
                ? FundDetailFundRatingPanelCopyPresenter.PassiveProduct
                : Trimmed(listRow?.StrategyTypeName) ?? Trimmed(detail?.CategoryL1) ?? FundDetailFundRatingPanelCopyPresenter.ActiveType,
            passiveLine,
            metricLines,
            FormatFlagsNotice(detail?.Flags),
            hasRiskGap,
            radarBars,
            FundDetailRatingVisualBuilder.BuildStageLines(state),
            BuildSummaryText(starText, peerRankText, passiveLine, hasRiskGap, radarBars.Count, stylePrimary),
            !isPassive,
            isPassive ? BuildPassiveHero(detail) : string.Empty,
            isPassive,
            selectionSummary,
            selectionSummary.Length > 0,
            stylePrimary,
            styleSecondary,
            stylePrimary.Length > 0 || styleSecondary.Length > 0,
            detail?.PassiveNotes ?? Array.Empty<string>(),
            showHoldingsTab,
            holdingsYears,
            preferredYear,
            heroTiles,
            radarExtraLines,
            holdingsTiles.Count > 0,
            FundDetailFundRatingPanelCopyPresenter.FormatHoldingsSnapshotYear(preferredYear ?? detail?.CalYear),
            holdingsTiles,
            showHoldingsTab,
            yearHistory,
            yearHistory.Count > 0,
            yearHistory.Count > 0
                ? FundDetailFundRatingPanelCopyPresenter.FormatYearHistoryCount(yearHistory.Count)
                : FundDetailFundRatingPanelCopyPresenter.YearHistory,
            horizons,
            horizons.Count > 0,
            FundDetailFundRatingPanelCopyPresenter.HorizonCompare,
            peerRingPct,
            showPeerRing,
            peerRingText,
            showRadarPolygon,
            radarPlan);
    }

    /// <summary>Missing values add no line; signed lines carry the red/green brush of their sign.</summary>
    private static void AddLine(List<FundDetailFundAnalysisLine> lines, string label, double? value, string text, bool signed)
    {
        // Only null skips the line; a zero still shows with its text.
        if (value is null)
        {
            return;
        }

        // Unsigned lines carry a null brush.
        lines.Add(new FundDetailFundAnalysisLine(label, text, signed, signed ? SignedBrushHex(value) : null));
    }

    /// <summary>
    /// Blank text becomes null so that ?? chains move on to the next source; any other text is
    /// trimmed.
    /// </summary>
    private static string? Trimmed(string? text) =>
        string.IsNullOrWhiteSpace(text) ? null : text.Trim();
}
