namespace Mivarel.Presentation;

/// <summary>
/// Strategy filter of the rating list.
/// </summary>
public enum FundRatingStrategyFilter
{
    All,
    EquityActive,
    IndexPassive,
    MivarelLink,
    FixedIncome,
    Money
}
