namespace Mivarel.Application.Funds;

/// <summary>
/// One point of the overlay chart: the percent move relative to the first point of the range.
/// </summary>
public sealed record FundCompareNavPoint(string Date, double? Value);
