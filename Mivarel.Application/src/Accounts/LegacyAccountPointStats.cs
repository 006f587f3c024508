/*
 * Immutable value records for per-date account figures: a full statistics snapshot and a lighter
 * equity point.
 */
namespace Mivarel.Application.Accounts;

public sealed record LegacyAccountPointStats(
    int StatDate,
    decimal TotalAsset,
    decimal FundMarketValue,
    decimal CashBalance,
    decimal AccDeposit,
    decimal TotalDividend,
    decimal TotalRedeem,
    decimal TotalProfit,
    decimal? TotalProfitRatePercent);

/// <summary>
/// Only StatDate, TotalAsset and TotalProfit are required; the other amounts default to zero.
/// </summary>
public sealed record LegacyAccountEquityPoint(
    int StatDate,
    decimal TotalAsset,
    decimal TotalProfit,
    decimal FundMarketValue = 0M,
    decimal CashBalance = 0M,
    decimal NetExternalFlow = 0M,
    decimal NetFundFlow = 0M);
