using System;
using System.Collections.Generic;

namespace Mivarel.Application.Funds;

/// <summary>
/// Full per-fund rating payload: stored rating snapshot (star tier, composite,
/// peer percentile, risk/return metrics, radar axis percentiles) together with
/// style, holdings, passive-fund and return-ladder surface fields.
/// </summary>
public sealed record FundRatingDetailSnapshot(
    string FundCode,
    int? Star,
    double? Composite,
    double? PeerPct,
    double? Cagr,
    double? MaxDrawdown,
    double? Sharpe,
    double? Sortino,
    double? Volatility,
    string? MethodVersion,
    string? NavEnd,
    string? ReportDate,
    string? CategoryL1,
    string? Flags,
    int? EstablishDays,
    double? AxisReturnPct = null,
    double? AxisVolPct = null,
    double? AxisDrawdownPct = null,
    double? AxisRiskAdjPct = null,
    double? AxisSortinoPct = null,
    string? RadarMethodVersion = null,
    int? CalYear = null,
    string? SelectionSummary = null,
    string? StylePrimary = null,
    string? StyleSecondary = null,
    string? StylePrimaryLabel = null,
    string? StyleSecondaryLabel = null,
    int? PeerCount = null,
    string? DataStatus = null,
    double? AvgTop10WeightPct = null,
    double? AvgTop10TurnoverPct = null,
    bool HasAnnualHoldings = false,
    IReadOnlyList<int>? AvailableHoldingsYears = null,
    bool IsPassive = false,
    double? TrackingError1Y = null,
    string? BenchmarkName = null,
    string? PassiveNavEnd = null,
    IReadOnlyList<string>? PassiveFootnotes = null,
    IReadOnlyList<FundRatingYearHistoryRow>? YearHistory = null,
    IReadOnlyList<FundRatingHorizonRow>? Horizons = null)
{
    /// <summary>
    /// True when every risk metric (max drawdown, Sharpe, Sortino, volatility)
    /// is missing.
    /// </summary>
    public bool HasRiskGap =>
        MaxDrawdown is null && Sharpe is null && Sortino is null && Volatility is null;

    /// <summary>
    /// True when at least one radar axis percentile is present.
    /// </summary>
    public bool HasRadarAxes =>
        AxisReturnPct is not null || AxisVolPct is not null || AxisDrawdownPct is not null
        || AxisRiskAdjPct is not null || AxisSortinoPct is not null;

    /// <summary>
    /// Alias of <c>AvailableHoldingsYears</c>. Always non-null.
    /// </summary>
    public IReadOnlyList<int> HoldingsYears => AvailableHoldingsYears ?? Array.Empty<int>();

    /// <summary>
    /// Alias of <c>PassiveFootnotes</c>. Always non-null.
    /// </summary>
    public IReadOnlyList<string> PassiveNotes => PassiveFootnotes ?? Array.Empty<string>();

    /// <summary>
    /// Alias of <c>YearHistory</c>. Always non-null.
    /// </summary>
    public IReadOnlyList<FundRatingYearHistoryRow> YearHistoryRows =>
        YearHistory ?? Array.Empty<FundRatingYearHistoryRow>();

    /// <summary>
    /// Alias of <c>Horizons</c>. Always non-null.
    /// </summary>
    public IReadOnlyList<FundRatingHorizonRow> HorizonRows =>
        Horizons ?? Array.Empty<FundRatingHorizonRow>();
}
