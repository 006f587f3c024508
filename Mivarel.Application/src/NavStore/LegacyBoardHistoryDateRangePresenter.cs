/*
 * Builds a default one-year history window as integer trade dates and picks the name shown for a
 * fund's history.
 */
namespace Mivarel.Application.NavStore;

public static class LegacyBoardHistoryDateRangePresenter
{
    public static LegacyBoardHistoryDateRange BuildDefault(DateTime today)
    {
        return new LegacyBoardHistoryDateRange(ToTradeDate(today.Date.AddYears(-1)), ToTradeDate(today.Date));
    }

    public static int ToTradeDate(DateTime date)
    {
        // Combines the parts as year*10000+month*100+day.
        return date.Year * 10_000 + date.Month * 100 + date.Day;
    }

    public static string ResolveHistoryFundName(string fundCode, string? fundName)
    {
        var name = fundName?.Trim() ?? string.Empty;
        // A null or blank name falls back to the localized prefix followed by the code.
        return string.IsNullOrWhiteSpace(name) ? $"{LegacyBoardLocalSnapshotCopyPresenter.FundNameFallbackPrefix}{fundCode}" : name;
    }
}
