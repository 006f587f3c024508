/*
 * Declares immutable value-equality records for account data: equity curve points, report rows
 * whose figures are already text, and per-fund begin/end figures for an interval.
 */
using System;

namespace Mivarel.Presentation;

public sealed record AccountEquityCurvePoint(
    DateTime Date,
    double TotalAsset,
    double TotalProfit);

public sealed record AccountReportPeriodRow(
    string Label,
    string BeginDateText,
    string EndDateText,
    string ProfitText,
    string AssetReturnPctText,
    string ProfitOverAssetPctText,
    string ProfitOverMarketPctText,
    AccountOverviewValueTone Tone);

/// <summary>
/// Unlike the curve point's double values, these amounts are decimal, and most come as pairs for
/// the interval's start and end.
/// </summary>
public sealed record AccountReportFundIntervalMetrics(
    decimal BeginShare,
    decimal EndShare,
    decimal BeginMarketValue,
    decimal EndMarketValue,
    decimal BeginProfit,
    decimal EndProfit,
    decimal PeriodProfitDelta,
    decimal PeriodInvest,
    decimal BeginCost,
    decimal EndCost);
