/*
 * Immutable records for one link-monitor refresh: a row per link plus snapshot totals.
 */
namespace Mivarel.Application.Diagnostics;

public sealed record LinkMonitorRow(
    string Id,
    string Name,
    LinkMonitorRowStatus Status,
    int ElapsedMs,
    string Detail);

/// <summary>
/// The counts are stored apart from Rows, so nothing here keeps them matching the rows' statuses.
/// </summary>
public sealed record LinkMonitorSnapshot(
    DateTimeOffset RefreshedAt,
    IReadOnlyList<LinkMonitorRow> Rows,
    int OkCount,
    int FailCount,
    int SkipCount,
    string SummaryText,
    string RefreshStatusText);
