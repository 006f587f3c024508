/*
 * Declares immutable records that carry fund pick results as display text plus nullable numbers,
 * and condition chips as key/label pairs.
 */
namespace Mivarel.Presentation;

/// <summary>
/// Only IntervalReturn is optional; it defaults to null when callers omit it.
/// </summary>
public sealed record FundSmartPickResultRowView(
    string FundCode,
    string FundName,
    string FundStarText,
    string PeerRankText,
    string CagrText,
    string MaxDrawdownText,
    string SharpeText,
    string IntervalReturnText,
    string CompanyName,
    string ManagerText,
    int? Star,
    double? Cagr,
    double? MaxDrawdown,
    double? Sharpe,
    double? IntervalReturn = null);

public sealed record FundSmartPickConditionChip(string Key, string Label);
