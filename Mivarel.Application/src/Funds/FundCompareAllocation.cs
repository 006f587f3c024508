namespace Mivarel.Application.Funds;

/// <summary>
/// Asset allocation of one compared fund, in percent; a missing share stays null.
/// </summary>
public sealed record FundCompareAllocation(double? StockPct, double? BondPct, double? CashPct, double? OtherPct);
