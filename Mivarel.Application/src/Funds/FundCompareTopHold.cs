namespace Mivarel.Application.Funds;

/// <summary>
/// One top holding of a compared fund; Weight is its share of net assets in percent.
/// </summary>
public sealed record FundCompareTopHold(string Name, double? Weight, string Code);
