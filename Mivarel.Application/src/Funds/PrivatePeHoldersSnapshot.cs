/*
 * Immutable records for PrivatePe holders: a snapshot holds quarter lists and timelines, each
 * timeline holding one stock-product pair's quarterly points.
 */
using System.Collections.Generic;

namespace Mivarel.Application.Funds;

/// <summary>
/// Quarter lists are plain strings; nothing here orders or validates them.
/// </summary>
public sealed record PrivatePeHoldersSnapshot(
    string AnchorQuarter,
    string DefaultWindow,
    IReadOnlyList<string> WindowQuarters,
    IReadOnlyList<string> Quarters,
    IReadOnlyList<int> YearsInPayload,
    IReadOnlyList<PrivatePeTimeline> Timelines);

/// <summary>
/// ExitQuarter and the Latest values may be null.
/// </summary>
public sealed record PrivatePeTimeline(
    string StockCode,
    string StockName,
    string ProductRef,
    string ProductName,
    string SmName,
    string FundCode,
    string Status,
    string? ExitQuarter,
    double? LatestPct,
    long? LatestShares,
    int? HolderRank,
    IReadOnlyList<PrivatePePoint> Points);

/// <summary>
/// Any measure may be null for a quarter.
/// </summary>
public sealed record PrivatePePoint(
    string Quarter,
    double? PctTotal,
    long? Shares,
    int? HolderRank);
