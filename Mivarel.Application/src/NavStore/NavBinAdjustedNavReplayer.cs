/*
 * Rebuilds adj_nav by walking history in date order and multiplying a running factor by each split
 * ratio and dividend reinvestment ratio on its date. It then compares each replayed value with any
 * stored adj_nav. Replay first collapses history to one row per trade date and turns the event
 * lists into per-date lookups through the two builder helpers. The result carries the replayed
 * rows, comparison and event counts, and the largest absolute difference.
 */
using Mivarel.Domain.NavStore;

namespace Mivarel.Application.NavStore;

/// <summary>
/// Recomputes adj_nav from binary series and reports mismatches against stored values.
/// </summary>
public static class NavBinAdjustedNavReplayer
{
    /// <summary>
    /// Default tolerance in scaled units.
    /// </summary>
    public const long DefaultMismatchToleranceScaled = 100_000;

    /// <summary>
    /// Replays adj_nav from history + dividend + split.
    /// </summary>
    public static NavBinAdjustedReplayResult Replay(
        IReadOnlyList<FundNavHistoryRow> history,
        IReadOnlyList<FundDividendEventRow> dividends,
        IReadOnlyList<FundSplitEventRow> splits,
        long mismatchToleranceScaled = DefaultMismatchToleranceScaled)
    {
        ArgumentNullException.ThrowIfNull(history);
        ArgumentNullException.ThrowIfNull(dividends);
        ArgumentNullException.ThrowIfNull(splits);

        // Keeps only rows with a positive unit NAV and picks the highest-Revision row for each
        // trade date. It orders them ascending so the factor accumulates chronologically.
        var sorted = history
            .Where(row => row.UnitNav is > 0L)
            .GroupBy(row => row.TradeDate)
            .Select(group => group.OrderByDescending(row => row.Revision).First())
            .OrderBy(row => row.TradeDate)
            .ToArray();

        var dividendByDate = BuildDividendByDate(dividends);
        var splitByDate = BuildSplitByDate(splits);

        var replayed = new List<FundNavHistoryRow>(sorted.Length);
        // The factor starts at 1, so rows before the first applied event replay adj_nav equal to
        // unit NAV. Each change carries forward to every later row, including the event day
        // itself.
        decimal adjustFactor = 1m;

        var comparedCount = 0;
        var mismatchCount = 0;
        long maxAbsDiffScaled = 0L;
        var appliedDividendCount = 0;
        var appliedSplitCount = 0;

        foreach (var row in sorted)
        {
            if (row.UnitNav is not long unit)
            {
                continue;
            }
            // On a date with both events, the split ratio is applied before the dividend ratio.
            if (splitByDate.TryGetValue(row.TradeDate, out var split))
            {
                // A ratio equal to one leaves the factor unchanged and is not counted as applied.
                if (split.Den > 0L && split.Num > 0L && split.Num != split.Den)
                {
                    adjustFactor *= (decimal)split.Num / split.Den;
                    appliedSplitCount++;
                }
            }

            if (dividendByDate.TryGetValue(row.TradeDate, out var dividend))
            {
                if (dividend > 0L && unit > 0L)
                {
                    // Reinvests the dividend at that day's unit NAV. For example, unit 1_000_000
                    // with dividend 50_000 multiplies the factor by 1.05 and replays 1_050_000; a
                    // later unit of 1_010_000 then replays 1_060_500.
                    adjustFactor *= ((decimal)unit + dividend) / unit;
                    appliedDividendCount++;
                }
            }

            var replayAdjScaled = ToScaled(unit * adjustFactor);
            replayed.Add(row with { AdjNav = replayAdjScaled });

            // Rows without stored adj_nav still appear in the output but are left out of the
            // comparison count and the maximum difference.
            if (row.AdjNav is not long existingAdj)
            {
                continue;
            }

            comparedCount++;
            var diff = Math.Abs(replayAdjScaled - existingAdj);
            if (diff > maxAbsDiffScaled)
            {
                maxAbsDiffScaled = diff;
            }

            // The test is strict, so a difference exactly equal to the tolerance is not a
            // mismatch.
            if (diff > mismatchToleranceScaled)
            {
                mismatchCount++;
            }
        }

        return new NavBinAdjustedReplayResult(
            replayed,
            comparedCount,
            mismatchCount,
            maxAbsDiffScaled,
            appliedDividendCount,
            appliedSplitCount);
    }

    private static Dictionary<int, long> BuildDividendByDate(
        IReadOnlyList<FundDividendEventRow> dividends)
    {
        return dividends
            .Where(row => row.ExDate > 0 && row.DividendPerUnit > 0L)
            .GroupBy(row => row.ExDate)
            .ToDictionary(
                group => group.Key,
                group =>
                {
                    // When several rows share an ex-date, only those at the highest Revision
                    // count, and their per-unit amounts are summed into one dividend for that
                    // date.
                    var maxRev = group.Max(row => row.Revision);
                    return group
                        .Where(row => row.Revision == maxRev)
                        .Sum(row => row.DividendPerUnit);
                });
    }

    private static Dictionary<int, (long Num, long Den)> BuildSplitByDate(
        IReadOnlyList<FundSplitEventRow> splits)
    {
        return splits
            .Where(row => row.SplitDate > 0 && row.RatioDen > 0L && row.RatioNum > 0L)
            .GroupBy(row => row.SplitDate)
            .ToDictionary(
                group => group.Key,
                group =>
                {
                    // For each split date, only the highest-Revision row's ratio is kept.
                    var row = group
                        .OrderByDescending(value => value.Revision)
                        .First();
                    return (Num: row.RatioNum, Den: row.RatioDen);
                });
    }

    private static long ToScaled(decimal value)
    {
        // Rounds to the nearest whole scaled unit with halves going away from zero, so 1_050_000.5
        // becomes 1_050_001.
        return (long)Math.Round(value, MidpointRounding.AwayFromZero);
    }
}

/// <summary>
/// Carries replay output and diagnostics.
/// </summary>
/// <param name="Rows">Replayed rows ordered by trade date.</param>
/// <param name="ComparedCount">Number of rows compared with stored adj_nav.</param>
/// <param name="MismatchCount">Number of rows over tolerance.</param>
/// <param name="MaxAbsDiffScaled">Maximum absolute difference in scaled units.</param>
/// <param name="AppliedDividendCount">How many dividend events were applied.</param>
/// <param name="AppliedSplitCount">How many split events were applied.</param>
public sealed record NavBinAdjustedReplayResult(
    IReadOnlyList<FundNavHistoryRow> Rows,
    int ComparedCount,
    int MismatchCount,
    long MaxAbsDiffScaled,
    int AppliedDividendCount,
    int AppliedSplitCount);
