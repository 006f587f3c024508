namespace Mivarel.Presentation;

/// <summary>交易流水筛选（Account 侧）。</summary>
public sealed record AccountTradeFlowFilterOptions(
    string? FundCodeFilter = null,
    bool HideDividendSplit = false,
    bool HideCashDeals = false);
