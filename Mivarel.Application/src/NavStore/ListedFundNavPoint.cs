namespace Mivarel.Application.NavStore;

/// <summary>
/// Defines one retained listed-fund unit-NAV observation.
/// </summary>
/// <param name="FundCode">Listed fund code.</param>
/// <param name="TradeDate">Trade date in compact YYYYMMDD form.</param>
/// <param name="UnitNav">Unit NAV for the observation.</param>
public sealed record ListedFundNavPoint(string FundCode, int TradeDate, decimal UnitNav);
