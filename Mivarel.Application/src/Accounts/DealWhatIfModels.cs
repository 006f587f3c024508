namespace Mivarel.Application.Accounts;

/// <summary>模拟后一行收益概览。</summary>
public sealed record DealWhatIfProfitRow(
    int AsOfDateYyyymmdd,
    decimal? UnitNav,
    decimal HoldShare,
    decimal HoldMarketValue,
    decimal Cost,
    decimal TotalInvest,
    decimal? CostNav,
    decimal Profit,
    decimal? ProfitRatePercent,
    decimal CashDividend,
    decimal TotalRedeem);

/// <summary>模拟后的成交明细行。</summary>
public sealed record DealWhatIfDealRow(
    int TradeDateYyyymmdd,
    int DealType,
    string DealTypeName,
    string FundCode,
    decimal Amount,
    decimal Share,
    decimal DealFee,
    decimal FeeRate,
    decimal? NetNav,
    string Remark);
