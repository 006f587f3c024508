namespace Mivarel.Application.Accounts;

/// <summary>只读对比行（不参与落库）；明细展开见各字段。</summary>
public sealed record TimerBuyCompareRow(
    string FundCode,
    string FundName,
    string InvestType,
    string InvestStyle,
    int? FirstDealDateYyyymmdd,
    int PurchaseDealCount,
    decimal Profit,
    decimal? ProfitRatePercent,
    int? LatestNavDateYyyymmdd,
    decimal? LatestUnitNav,
    decimal? DayRisePercent,
    decimal? DayProfit,
    decimal? DayRisePercentAlt,
    decimal? CostNav,
    decimal HoldShare,
    decimal HoldMarketValue,
    decimal Cost,
    decimal TotalInvest,
    decimal CashDividend,
    decimal RedeemAmount,
    IReadOnlyList<LegacyAccountDealRecord> ExpandedDeals);
