/*
 * Stores one fund's Mwfsy and Qrnhsyl for a single TradeDate; either may be null.
 */
namespace Mivarel.Domain.NavStore;

public sealed record FundMoneyNavHistoryRow(
    string FundCode,
    int TradeDate,
    long? Mwfsy,
    long? Qrnhsyl,
    long Revision,
    long UpdatedAt);
