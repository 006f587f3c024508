using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>
/// Board sparse source enrichment policy.
/// </summary>
public static class BoardSparseEnrichPolicy
{
    /// <summary>Hard limit: force enrich when source is smaller than this count.</summary>
    public const int SparseSourceHardLimit = 1000;

    /// <summary>Soft limit: force enrich when the compare sidecar is more than twice the source.</summary>
    public const int SparseSourceSoftLimit = 500;

    /// <summary>Minimum absolute row gain required when replacing a sparse public source snapshot.</summary>
    public const int ReplaceMinAbsoluteGain = 500;

    /// <summary>Minimum week-compare fill rate before forcing latest-nav refresh after compare merge.</summary>
    public const double MinWeekCompareFillRate = 0.85;

    /// <summary>Minimum prev-nav fill rate before forcing latest-nav refresh (money only).</summary>
    public const double MinMoneyPrevFillRate = 0.85;

    /// <summary>Week compare UI placeholder (aligned with presenter rule).</summary>
    public static bool IsWeekCompareFilled(string? weekRiseText)
    {
        // Null, whitespace and the "---" placeholder all count as unfilled. The match is exact and
        // ordinal.
        return !string.IsNullOrWhiteSpace(weekRiseText)
            && !string.Equals(weekRiseText, "---", StringComparison.Ordinal);
    }

    public static bool IsPrevPeriodFilled(string? prevDateText)
    {
        return !string.IsNullOrWhiteSpace(prevDateText)
            && !string.Equals(prevDateText, "---", StringComparison.Ordinal);
    }

    /// <summary>Weekly/monthly prev NAV value placeholder (not the period label).</summary>
    public static bool IsPrevCompareValueFilled(string? prevValueText)
    {
        return !string.IsNullOrWhiteSpace(prevValueText)
            && !string.Equals(prevValueText, "---", StringComparison.Ordinal);
    }

    /// <summary>
    /// Small latest sources or weak week-compare coverage need one forced enrichment per merge.
    /// </summary>
    public static bool ShouldForceEnrichAfterCompareMerged(
        int latestSourceCount,
        int compareSidecarCount,
        int filledWeekInSourceCount,
        int moneySourceCount = 0,
        int filledPrevNavInMoneySourceCount = 0,
        int filledWeekInMoneySourceCount = 0)
    {
        // The hard limit is checked first, so any source under 1000 rows forces enrichment,
        // whatever the fill rates.
        if (latestSourceCount < SparseSourceHardLimit)
        {
            return true;
        }

        if (latestSourceCount < SparseSourceSoftLimit && compareSidecarCount > latestSourceCount * 2)
        {
            return true;
        }

        // Fill rate is filled / total. For example, 800 filled of 1000 is 0.80, below 0.85, so
        // enrichment is forced. The zero check avoids dividing by zero.
        if (latestSourceCount > 0
            && (double)filledWeekInSourceCount / latestSourceCount < MinWeekCompareFillRate)
        {
            return true;
        }

        // Money-source checks apply only when money rows are passed in. With the default counts of
        // 0 they are skipped entirely.
        if (moneySourceCount > 0)
        {
            if ((double)filledWeekInMoneySourceCount / moneySourceCount < MinWeekCompareFillRate)
            {
                return true;
            }

            if ((double)filledPrevNavInMoneySourceCount / moneySourceCount < MinMoneyPrevFillRate)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Replace sparse public source only when snapshot is materially denser.
    /// </summary>
    public static bool ShouldReplaceSparsePublicSource(int sourceRowCount, int snapshotRowCount)
    {
        // An empty or negative source count is always replaced.
        if (sourceRowCount <= 0)
        {
            return true;
        }

        // The snapshot must have at least twice the source's rows. A source under 1000 then
        // qualifies, while a larger one also needs more than 500 extra rows. For example, source
        // 1200 and snapshot 2400 gives a gain of 1200, so it is replaced.
        if (snapshotRowCount < sourceRowCount * 2)
        {
            return false;
        }

        return sourceRowCount < SparseSourceHardLimit
            || snapshotRowCount > sourceRowCount + ReplaceMinAbsoluteGain;
    }
}

/// <summary>Batch counts for compare fill logging.</summary>
public static class BoardSparseFilledCountPresenter
{
    /// <summary>
    /// Uses the same placeholder rule as the policy, so logged counts match the fill rates it
    /// checks.
    /// </summary>
    public static int CountWeekCompare(IEnumerable<string> weekRiseTexts)
    {
        var count = 0;
        foreach (var text in weekRiseTexts)
        {
            if (BoardSparseEnrichPolicy.IsWeekCompareFilled(text))
            {
                count++;
            }
        }

        return count;
    }

    public static int CountPrevCompare(IEnumerable<string> prevValueTexts)
    {
        var count = 0;
        foreach (var text in prevValueTexts)
        {
            if (BoardSparseEnrichPolicy.IsPrevCompareValueFilled(text))
            {
                count++;
            }
        }

        return count;
    }
}
