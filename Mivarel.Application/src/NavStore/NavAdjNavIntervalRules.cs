using Mivarel.Domain.NavStore;

namespace Mivarel.Application.NavStore;

/// <summary>
/// Computes interval returns strictly from stored adj_nav (no dividend inference).
/// </summary>
public static class NavAdjNavIntervalRules
{
    /// <summary>
    /// Computes interval return using latest-on-or-before adj_nav at start/end.
    /// Returns null when either boundary has no stored adj_nav.
    /// </summary>
    public static double? TryComputeReturnFromHistory(
        IReadOnlyList<FundNavHistoryRow> rows,
        int startYyyymmdd,
        int endYyyymmdd)
    {
        // Dates below 19000101 cover zero and unset values, which would otherwise match nothing or
        // everything.
        if (rows.Count == 0 || startYyyymmdd < 19000101 || endYyyymmdd < 19000101)
        {
            return null;
        }

        // Reversed bounds are swapped rather than rejected, so the result is always end over start
        // in date order.
        if (startYyyymmdd > endYyyymmdd)
        {
            (startYyyymmdd, endYyyymmdd) = (endYyyymmdd, startYyyymmdd);
        }

        var startAdj = FindAdjNavAsOf(rows, startYyyymmdd);
        var endAdj = FindAdjNavAsOf(rows, endYyyymmdd);
        if (!startAdj.HasValue || startAdj.Value <= 0L
            || !endAdj.HasValue || endAdj.Value <= 0L)
        {
            return null;
        }

        // Both boundaries are positive here, so a zero start cannot divide; for example 1_100 over
        // 1_000 gives 0.1.
        return (double)endAdj.Value / startAdj.Value - 1d;
    }

    /// <summary>
    /// Finds latest adj_nav on or before <paramref name="asOfYyyymmdd"/>.
    /// </summary>
    public static long? FindAdjNavAsOf(
        IReadOnlyList<FundNavHistoryRow> rows,
        int asOfYyyymmdd)
    {
        long? bestValue = null;
        var bestDate = int.MinValue;
        for (var i = 0; i < rows.Count; i++)
        {
            var row = rows[i];
            if (row.TradeDate > asOfYyyymmdd)
            {
                continue;
            }

            // Rows with null, zero or negative adj_nav are skipped, so an earlier positive value
            // can stand in for that date.
            if (row.AdjNav is not > 0L)
            {
                continue;
            }

            // Using >= lets a later row with an equal date replace an earlier one, so among
            // duplicates the last in list order wins.
            if (row.TradeDate >= bestDate)
            {
                bestDate = row.TradeDate;
                bestValue = row.AdjNav;
            }
        }

        return bestValue;
    }
}
