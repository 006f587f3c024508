/*
 * Carries what a board load needs: the section, the fund's code and name, the trade-date bounds
 * and the section's fund list, all copied from the current section state and a chosen date range.
 */
using Mivarel.Application.Accounts;

namespace Mivarel.Application.NavStore;

public sealed record LegacyBoardLoadRequest(
    LegacyBoardSection Section,
    string FundCode,
    string FundName,
    int FromTradeDate,
    int ToTradeDate,
    IReadOnlyList<FavoriteFundRecord> Funds)
{
    public static LegacyBoardLoadRequest FromState(LegacyBoardSectionState state, string fundCode, string fundName, LegacyBoardHistoryDateRange dateRange)
    {
        // A null state or range throws here, while the fund code and name pass through unchecked.
        ArgumentNullException.ThrowIfNull(state);
        ArgumentNullException.ThrowIfNull(dateRange);
        return new LegacyBoardLoadRequest(
            state.Section,
            fundCode,
            fundName,
            dateRange.FromDate,
            dateRange.ToDate,
            state.Funds);
    }
}
