namespace Mivarel.Application.Funds;

/// <summary>One metric row of the horizon table (CAGR, max drawdown, ratios).</summary>
public sealed record FundRatingHorizonRow(
    string Horizon,
    double? Cagr,
    double? MaxDrawdown,
    double? Sharpe,
    double? Sortino,
    double? Volatility);
