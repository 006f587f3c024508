/*
 * Declares immutable record types that carry an account's overview totals and its
 * period-over-period comparisons. The overview record nests the comparison, holding and curve
 * types as optional members.
 */
using Mivarel.Domain;

namespace Mivarel.Application.Accounts;

/// <summary>
/// Everything after Holdings defaults to null, so a caller can build an overview with only the
/// totals and holdings and add the other breakdowns when it has them.
/// </summary>
public sealed record LegacyAccountOverviewStats(
    string AccountName,
    int StatDate,
    decimal TotalAsset,
    decimal FundMarketValue,
    decimal CashBalance,
    decimal TotalCost,
    decimal TotalDividend,
    decimal TotalRedeem,
    decimal TotalProfit,
    decimal? TotalProfitRatePercent,
    IReadOnlyList<LegacyAccountHoldingSlice> Holdings,
    LegacyAccountPointStats? PreviousPoint = null,
    LegacyAccountPeriodCmp? DailyCmp = null,
    IReadOnlyList<LegacyAccountPeriodRow>? PeriodRows = null,
    IReadOnlyList<AccountTransactionItem>? RecentTransactions = null,
    decimal? MaxDrawdownPercent = null,
    IReadOnlyList<LegacyAccountEquityPoint>? EquityCurve = null,
    IReadOnlyList<LegacyAccountFundIntervalRow>? FundIntervalRows = null,
    IReadOnlyList<LegacyAccountHoldingSlice>? FundSlices = null,
    AccountPerformanceSnapshot? Performance = null);

/// <summary>
/// ProfitDelta is always set, while each percentage may be null on its own.
/// </summary>
public sealed record LegacyAccountPeriodCmp(
    decimal ProfitDelta,
    decimal? ProfitOverAssetPercent,
    decimal? ProfitOverMarketPercent,
    decimal? AssetReturnPercent);

/// <summary>
/// Unlike the account-level comparison, even the profit here is nullable.
/// </summary>
public sealed record LegacyAccountHoldingPeriodCmp(
    decimal? Profit,
    decimal? AssetReturnPct,
    decimal? MarketReturnPct);
