/*
 * Carries one fund's snapshot as an immutable record: descriptive text fields, an integer trade
 * date, nullable figures each paired with a Prev counterpart, and nullable per-period values.
 */
namespace Mivarel.Domain.NavStore;

/// <summary>
/// Equality compares every parameter, and only the four peer rank and total parameters default to
/// null, so callers may omit just those.
/// </summary>
public sealed record class FundReportSnapshot2Item(
    string FundCode,
    string FundName,
    string FullName,
    string FundContractType,
    string Delno,
    string InvestType,
    string FundStyle,
    string SetupDateText,
    int TradeDate,
    int? PrevTradeDate,
    int? EndDate,
    decimal? F2,
    decimal? F3,
    decimal? F8,
    decimal? R,
    decimal? PrevF2,
    decimal? PrevF3,
    decimal? PrevF8,
    decimal? PrevR,
    decimal? Week,
    decimal? Month,
    decimal? Quarter,
    decimal? HalfYear,
    decimal? Year,
    decimal? TwoYear,
    decimal? ThreeYear,
    decimal? FiveYear,
    decimal? SinceInception,
    decimal? ThisYear,
    int? WeekPeerRank = null,
    int? WeekPeerTotal = null,
    int? MonthPeerRank = null,
    int? MonthPeerTotal = null
);
