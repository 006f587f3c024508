/*
 * Immutable records carrying counts, a threshold date, formatted texts and stale fund rows.
 * Parameters after DetailText default to empty strings or zero, so callers may leave out the
 * label, board counts and breakdown.
 */
namespace Mivarel.Application.NavStore;

/// <summary>历史只读库 <c>manifest.json</c> 与运行时目录核对后的展示摘要。</summary>
public sealed record HistManifestDiagnosticState(
    string ActiveVersion,
    int IndexedFundCount,
    int ThresholdMaxDateYmd,
    int WatchFundCount,
    int StaleFundCount,
    IReadOnlyList<HistManifestStaleFundRow> StaleRows,
    string SummaryText,
    string DetailText,
    string UniverseLabel = "",
    int BoardVisibleFundCount = 0,
    string ThresholdIso = "",
    int PublicBoardVisibleCount = 0,
    int CollectiveBoardVisibleCount = 0,
    int PrivateBoardVisibleCount = 0,
    string MarketBreakdownText = "");

/// <summary>
/// Every field is a string, so dates keep whatever text form the caller passes in.
/// </summary>
public sealed record HistManifestStaleFundRow(string FundCode, string Kind, string MinDate, string MaxDate, string Source, string Status);
