/*
 * Stores one fund's three Nav values for a single TradeDate; each may be null.
 */
namespace Mivarel.Domain.NavStore;

public sealed record FundNavHistoryRow(
    string FundCode,
    int TradeDate,
    long? UnitNav,
    long? AccNav,
    long? AdjNav,
    long Revision,
    long UpdatedAt);
