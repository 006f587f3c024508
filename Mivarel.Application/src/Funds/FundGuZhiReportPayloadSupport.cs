/*
 * Defines the shape of a full fund-valuation snapshot: a data version, a valuation date held as an
 * int, a time string, one item per fund, and optional category tabs that each carry a count.
 */
using System.Text.Json;

namespace Mivarel.Application.Funds;

/// <summary>
/// 基金估值全量快照。
/// </summary>
public sealed record FundGuZhiReportSnapshot(
    string DataVer,
    int GuZhiDate,
    string GuZhiTime,
    IReadOnlyList<FundGuZhiReportItem> Items,
    IReadOnlyList<GuZhiBoardTabInfo>? CategoryTabs = null);

/// <summary>
/// Reference and estimated NAV are nullable, so a missing value stays distinct from zero. Every
/// descriptive field defaults to null, and each item's own time sits beside the snapshot-level
/// time.
/// </summary>
public sealed record FundGuZhiReportItem(
    string FundCode,
    decimal? RefNav,
    decimal? EstimatedNav,
    string? FundName = null,
    string? InvestType = null,
    string? InvestStyle = null,
    int? StrategyTypeId = null,
    string? Model = null,
    string? Theme = null,
    string? BoardTabKey = null,
    string? BoardThemeKey = null,
    string? GuZhiTime = null);

public sealed record GuZhiBoardTabInfo(string Key, string Label, int Count);
