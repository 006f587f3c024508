namespace Mivarel.Application.Accounts;

/// <summary>
/// A per-fund interval row of the legacy account fund-return report: opening
/// and closing share, unit NAV, market value, profit and cost, together with
/// the period's invested amount and return percentages.
/// </summary>
public sealed record LegacyAccountFundIntervalRow(
    string FundCode,
    string FundName,
    decimal BeginShare,
    decimal EndShare,
    decimal BeginUnitNav,
    decimal EndUnitNav,
    decimal BeginMarketValue,
    decimal EndMarketValue,
    decimal BeginProfit,
    decimal EndProfit,
    decimal PeriodProfitDelta,
    decimal? NavChangePct,
    decimal PeriodInvest = 0m,
    decimal? MarketReturnPct = null,
    decimal? AssetReturnPct = null,
    decimal? BeginYieldPct = null,
    decimal? EndYieldPct = null,
    decimal BeginCost = 0m,
    decimal EndCost = 0m,
    decimal? MoneyAnnualizedPct = null,
    decimal EndAutoCarryDelta = 0m)
{
}
