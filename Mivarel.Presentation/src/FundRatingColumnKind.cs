namespace Mivarel.Presentation;

/// <summary>
/// Columns of the fund-rating list.
/// </summary>
public enum FundRatingColumnKind
{
    Code,
    Name,
    Star,
    PeerRank,
    Cagr,
    MaxDrawdown,
    Sharpe,
    Company,
    StrategyType
}
