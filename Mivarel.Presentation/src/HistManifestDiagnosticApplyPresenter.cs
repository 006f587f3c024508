/*
 * Turns a HistManifestDiagnosticState into display text for the manifest diagnostic panel. Blank
 * version, threshold and universe values are replaced with placeholders, and counts are formatted
 * with invariant culture. Build also assembles the lag-criteria hint, lists at most StaleListCap
 * stale rows, and decides whether heal is enabled and which status line to show.
 */
using System.Globalization;
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

public sealed class HistManifestDiagnosticApplyView
{
    public HistManifestDiagnosticApplyView(
        string activeVersionText,
        string indexedText,
        string watchText,
        string staleText,
        string watchTooltip,
        string criteriaHint,
        IReadOnlyList<string> staleItemLines,
        bool healEnabled,
        string statusText)
    {
        ActiveVersionText = activeVersionText ?? string.Empty;
        IndexedText = indexedText ?? string.Empty;
        WatchText = watchText ?? string.Empty;
        StaleText = staleText ?? string.Empty;
        WatchTooltip = watchTooltip ?? string.Empty;
        CriteriaHint = criteriaHint ?? string.Empty;
        StaleItemLines = staleItemLines ?? Array.Empty<string>();
        HealEnabled = healEnabled;
        // StatusText is not defaulted like the other text fields, so a null passed here reaches
        // the view; Build passes null whenever a heal is in flight.
        StatusText = statusText;
    }

    public string ActiveVersionText { get; }

    public string IndexedText { get; }

    public string WatchText { get; }

    public string StaleText { get; }

    public string WatchTooltip { get; }

    public string CriteriaHint { get; }

    public IReadOnlyList<string> StaleItemLines { get; }

    public bool HealEnabled { get; }

    public string StatusText { get; }
}

public static class HistManifestDiagnosticApplyPresenter
{
    /// <summary>
    /// Limits only how many stale rows become display lines; StaleFundCount and the unregistered
    /// split in the status still use the full data.
    /// </summary>
    public const int StaleListCap = 300;

    public static HistManifestDiagnosticApplyView Build(
        HistManifestDiagnosticState state,
        bool boardLoaded,
        bool healInFlight)
    {
        ArgumentNullException.ThrowIfNull(state);

        string versionText = string.IsNullOrWhiteSpace(state.ActiveVersion)
            ? HistManifestDiagnosticCopyPresenter.VersionUnknown
            : state.ActiveVersion;
        string indexedText = state.IndexedFundCount.ToString(CultureInfo.InvariantCulture);
        string watchText = state.WatchFundCount.ToString(CultureInfo.InvariantCulture);
        string staleText = state.StaleFundCount.ToString(CultureInfo.InvariantCulture);
        string watchTooltip = HistManifestDiagnosticCopyPresenter.FormatWatchTooltip(
            state.WatchFundCount,
            state.BoardVisibleFundCount);
        string thresholdIso = string.IsNullOrWhiteSpace(state.ThresholdIso) ? "-" : state.ThresholdIso;
        string universeLabel = string.IsNullOrWhiteSpace(state.UniverseLabel)
            ? ChromeNavUniverseCopyPresenter.Public
            : state.UniverseLabel;
        string boardHint = boardLoaded
            ? string.Empty
            : HistManifestDiagnosticCopyPresenter.FormatBoardNotLoadedHint(universeLabel);
        // The hint is the threshold line, a newline, then the stats text, with the not-loaded hint
        // appended directly after the stats text only when the board is not loaded; 200 is passed
        // unchanged to the stats formatter.
        string criteriaHint = HistManifestDiagnosticCopyPresenter.FormatLagCriteria(thresholdIso)
            + Environment.NewLine
            + HistManifestDiagnosticCopyPresenter.FormatLagCriteriaStats(
                state.IndexedFundCount,
                universeLabel,
                state.WatchFundCount,
                state.BoardVisibleFundCount,
                200)
            + boardHint;

        // Capacity is the smaller of the row count and the cap, which matches what Take yields;
        // for example, 450 stale rows give 300 lines.
        List<string> staleLines = new(Math.Min(state.StaleRows.Count, StaleListCap));
        foreach (HistManifestStaleFundRow row in state.StaleRows.Take(StaleListCap))
        {
            staleLines.Add(FormattableString.Invariant(
                $"{row.FundCode}  {row.Status}  max={row.MaxDate}  {row.Kind}  {row.Source}"));
        }

        // Heal is offered only when something is stale and no heal is already running.
        bool healEnabled = state.StaleFundCount > 0 && !healInFlight;
        // Nothing stale and no heal running gives the aligned message or the board-not-loaded
        // message, chosen by boardLoaded; a running heal gives null; otherwise the found-stale
        // message splits StaleFundCount into unregistered rows and the rest. For example, 10 stale
        // with 3 unregistered rows gives 3 and 7.
        string statusText = state.StaleFundCount == 0 && !healInFlight
            ? boardLoaded
                ? HistManifestDiagnosticCopyPresenter.FormatAlignedNoHeal(universeLabel)
                : HistManifestDiagnosticCopyPresenter.FormatBoardNotLoadedNoWatch(universeLabel)
            : healInFlight
                ? null
                : HistManifestDiagnosticCopyPresenter.FormatFoundStale(
                    universeLabel,
                    state.StaleFundCount,
                    state.StaleRows.Count(r => r.Status == HistManifestDiagnosticCopyPresenter.StatusUnregistered),
                    state.StaleFundCount
                    - state.StaleRows.Count(r => r.Status == HistManifestDiagnosticCopyPresenter.StatusUnregistered));

        return new HistManifestDiagnosticApplyView(
            versionText,
            indexedText,
            watchText,
            staleText,
            watchTooltip,
            criteriaHint,
            staleLines,
            healEnabled,
            statusText);
    }
}
