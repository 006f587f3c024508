/*
 * Holds the from and to integer trade dates of a history query.
 */
namespace Mivarel.Application.NavStore;

public sealed record LegacyBoardHistoryDateRange(int FromDate, int ToDate);
