/*
 * Immutable record describing one deal to append; beyond type, fund, date, amount, share and unit
 * NAV, every field defaults to zero or empty.
 */
namespace Mivarel.Application.Accounts;

public sealed record LegacyDealAppendRequest(
    int DealType,
    string FundCode,
    int TradeDate,
    decimal Amount,
    decimal Share,
    decimal UnitNav,
    decimal DealFee = 0m,
    decimal FeeRate = 0m,
    int RelatedDealId = 0,
    long Data1 = 0,
    long Data2 = 0,
    long Data3 = 0,
    long Data4 = 0,
    long Data5 = 0,
    long Data6 = 0,
    string Remark = "",
    decimal SplitProp = 0m);
