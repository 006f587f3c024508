/*
 * Picks the previous-date anchor for a money board. It finds the latest date among the rows, takes
 * the majority PrevDate of rows with exactly that date (ordinal comparison), and returns it only
 * if it is usable date text, otherwise null.
 */
using Mivarel.Application;

namespace Mivarel.Presentation;

public static class MoneyBoardPrevDateAnchorPresenter
{
    public static string? Resolve(IEnumerable<(string Date, string PrevDate)> latestRows)
    {
        // Materialized once because rows is enumerated three times: for Count, for the date Select
        // and for the filtered Where.
        var rows = latestRows as IReadOnlyList<(string Date, string PrevDate)> ?? latestRows.ToList();
        if (rows.Count == 0) return null;

        var latestDate = BoardDateAnchorCalculator.ResolveLatestDateText(rows.Select(row => row.Date));
        if (latestDate is null) return null;

        var prevDate = BoardDateAnchorCalculator.ResolveMajorityPrevDateText(
            latestDate,
            rows.Where(row => string.Equals(row.Date, latestDate, StringComparison.Ordinal))
                .Select(row => row.PrevDate));
        return BoardDateAnchorCalculator.IsUsableDateText(prevDate) ? prevDate : null;
    }

    public static bool IsBlankPrev(string? prevDate)
        => BoardCompareApplyPayload.IsBlankCell(prevDate);
}
