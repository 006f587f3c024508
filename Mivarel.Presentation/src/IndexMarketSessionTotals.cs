namespace Mivarel.Presentation;

/// <summary>
/// Session totals of traded <c>Volume</c> and <c>Amount</c>.
/// </summary>
public readonly record struct IndexMarketSessionTotals(double Volume, double Amount);
