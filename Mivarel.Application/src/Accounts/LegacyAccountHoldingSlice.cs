/*
 * Immutable positional record carrying one fund holding's figures: share count, market value and
 * unit NAV, cumulative cash-flow totals, optional day and period figures, and comparisons for nine
 * time spans.
 */
namespace Mivarel.Application.Accounts;

/// <summary>
/// Only the first five values are required. Other non-nullable decimals default to 0, and nullable
/// ones default to null. The nine Cmp parameters also default to null even though their type is
/// non-nullable, so code reading them gets null unless the caller supplied a value.
/// </summary>
public sealed record LegacyAccountHoldingSlice(
    string FundCode,
    string FundName,
    decimal Share,
    decimal MarketValue,
    decimal UnitNav,
    decimal ProfitLoss = 0,
    decimal TotalInvest = 0,
    decimal? NavChangePct = null,
    decimal? DayProfit = null,
    decimal? DayMarketReturnPct = null,
    decimal? DayAssetReturnPct = null,
    decimal Cost = 0,
    decimal TotalRedeem = 0,
    decimal TotalDividend = 0,
    decimal ConvertOut = 0,
    decimal ConvertIn = 0,
    decimal? PeriodProfit = null,
    decimal? PeriodYieldPct = null,
    decimal? PeriodCostNav = null,
    decimal? PeriodCost = null,
    decimal? PeriodInvest = null,
    decimal? PeriodRedeem = null,
    decimal? PeriodDividend = null,
    decimal? PeriodConvertOut = null,
    decimal? PeriodConvertIn = null,
    LegacyAccountHoldingPeriodCmp WeekCmp = null!,
    LegacyAccountHoldingPeriodCmp MonthCmp = null!,
    LegacyAccountHoldingPeriodCmp QuarterCmp = null!,
    LegacyAccountHoldingPeriodCmp HalfYearCmp = null!,
    LegacyAccountHoldingPeriodCmp YearCmp = null!,
    LegacyAccountHoldingPeriodCmp ThisYearCmp = null!,
    LegacyAccountHoldingPeriodCmp TwoYearCmp = null!,
    LegacyAccountHoldingPeriodCmp ThreeYearCmp = null!,
    LegacyAccountHoldingPeriodCmp FiveYearCmp = null!,
    decimal AutoCarryDelta = 0,
    decimal? MoneyAnnualizedPct = null);
