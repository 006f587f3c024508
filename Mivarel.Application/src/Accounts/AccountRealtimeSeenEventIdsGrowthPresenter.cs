/*
 * Measures and projects how large an unbounded set of seen event ids would grow, for comparison
 * with the bounded retention cap.
 */
using System.Diagnostics;
using System.Globalization;

namespace Mivarel.Application.Accounts;

public static class AccountRealtimeSeenEventIdsGrowthPresenter
{
    public readonly record struct GrowthSample(int UniqueCount, long ElapsedMs, bool RecommendTrim);

    public static GrowthSample MeasureUniqueAdds(int uniqueCount, int eightHourSoftCap)
    {
        if (uniqueCount < 0)
        {
            throw new ArgumentOutOfRangeException(nameof(uniqueCount));
        }

        var seen = new HashSet<string>(StringComparer.Ordinal);
        var watch = Stopwatch.StartNew();
        for (var index = 0; index < uniqueCount; index++)
        {
            // Zero-padded ids such as evt-00000042 make every key distinct and the same length.
            seen.Add($"evt-{index.ToString("D8", CultureInfo.InvariantCulture)}");
        }

        watch.Stop();
        // A trim is recommended only when the count strictly exceeds the cap.
        return new GrowthSample(seen.Count, watch.ElapsedMilliseconds, uniqueCount > eightHourSoftCap);
    }

    /// <summary>
    /// Worst case if every account-realtime delta id were unique all day.
    /// Steady-state app size is bounded by <see cref="AccountRealtimeSeenEventIdsRetentionPresenter.MaxRecentEventIds"/>.
    /// </summary>
    public static int ProjectEightHourUniqueCount(double eventsPerMinute)
    {
        if (eventsPerMinute < 0d)
        {
            throw new ArgumentOutOfRangeException(nameof(eventsPerMinute));
        }

        // Example: 2 events per minute gives 2 × 60 × 8 = 960 ids, and fractional results round
        // up.
        return (int)Math.Ceiling(eventsPerMinute * 60d * 8d);
    }
}
