/*
 * Pairs one fund's values for its latest TradeDate with nullable values for the previous date in
 * one immutable record.
 */
namespace Mivarel.Domain.NavStore;

public sealed record FundMoneyLatestSnapshotRow(
    string FundCode,
    string FundName,
    int TradeDate,
    long? Mwfsy,
    long? Qrnhsyl,
    int? PrevTradeDate,
    long? PrevMwfsy,
    long? PrevQrnhsyl,
    long Revision,
    long UpdatedAt);
