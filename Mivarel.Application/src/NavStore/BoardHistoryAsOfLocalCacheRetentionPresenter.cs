namespace Mivarel.Application.NavStore;

/// <summary>
/// Pure presenter (no I/O, no IStableCollection, no data download) that selects which
/// archived BOARD day-groups should be DELETED so a BOARD AsOf local splice cache stays
/// within both a per-kind/universe max day count AND a total byte budget. [BOARD][CACHE]
///
/// NON-GOAL / safety: this type only DECIDES which groups are doomed. The caller (the view
/// model / startup-ready tail, injected) is responsible for actually deleting the files
/// through <see cref="IBoardHistoryAsOfLocalCacheStore"/>'s atomic publish path. It never
/// writes, deletes, or touches the network itself.
///
/// Eviction strategy (combined day-count + total-byte):
///   1. Per-kind/universe day cap: for each (Kind, Universe) cache root (the
///      <c>/BOARD/asof/local/splice_cache/<kind>/<universe>/
///      <entityOrBoardSectionId>/<Ymd>.navsplice.bin layout; here the caller already
///      resolved each file to a <see cref="DayGroup"/>, i.e. one YMD day's total bytes across
///      every shard/section for that kind/universe), keep only the newest
///      <see cref="MaxDaysPerKindUniverse"/> days by YMD text sort; anything older is doomed.
///   2. Total byte budget: if the combined bytes of the surviving (non-doomed) groups still
///      exceeds <see cref="MaxTotalBytes"/> after, and in addition to, the per-kind/universe day
///      cap, evict the OLDEST surviving days first (across kinds/universes) until the combined
///      total fits the budget. No day is exempt: if a single day's bytes alone exceed the whole
///      budget, that day is evicted as well.
/// </summary>
public static class BoardHistoryAsOfLocalCacheRetentionPresenter
{
    /// <summary>Default newest-days-per-(kind, universe) cap (~10 days).</summary>
    public const int MaxDaysPerKindUniverse = 10;

    /// <summary>Default total-byte budget across the whole BOARD/asof/local/splice_cache root (100 MB).</summary>
    public const long MaxTotalBytes = 100L * 1024 * 1024;

    /// <summary>
    /// One (Kind, Universe, Ymd) cache bucket: the caller has already summed every shard file's
    /// bytes for that day under that kind/universe (e.g. all company shards for
    /// fund/MIVAREL/ets/EFFS + all four board sections for board/MIVAREL/ets) into
    /// <see cref="TotalBytes"/>, and listed each underlying file path in
    /// <see cref="FilePaths"/> so the caller can publish-delete the whole day atomically.
    /// <see cref="Kind"/> is one of "fund"/"MIVAREL"/"board"; <see cref="Universe"/> is one of
    /// "ets"/"EFFS" for fund|MIVAREL kinds and "ets" for board; <see cref="Ymd"/> is the YYYYMMDD
    /// day string (lexicographic ordering == chronological ordering).
    /// </summary>
    public readonly record struct DayGroup(
        string Kind,
        string Universe,
        string Ymd,
        long TotalBytes,
        IReadOnlyList<string> FilePaths);

    /// <summary>
    /// Decides which day-groups are doomed to be deleted, given every discovered cached day-group
    /// under one or more <c>BOARD/asof/local/splice_cache/</c> roots, the per-kind/universe day
    /// cap and the total byte budget. Purely a function of its inputs: it does no I/O and has no
    /// side effect, so the caller can safely retry/recompute.
    /// </summary>
    /// <param name="groups">Every discovered (Kind, Universe, Ymd) day-group currently cached under one or more BOARD/asof/local/splice_cache/* roots. May be empty; null is treated as empty.</param>
    /// <param name="maxDaysPerKindUniverse">Override of <see cref="MaxDaysPerKindUniverse"/>; defaults to it when null/non-positive.</param>
    /// <param name="maxTotalBytes">Override of <see cref="MaxTotalBytes"/>; defaults to it when null/non-positive.</param>
    /// <returns>The day-groups the caller should atomically publish-delete (all of their FilePaths). Empty when nothing needs deleting.</returns>
    public static IReadOnlyList<DayGroup> SelectGroupsToDelete(
        IReadOnlyList<DayGroup> groups,
        int? maxDaysPerKindUniverse = null,
        long? maxTotalBytes = null)
    {
        // Null and empty input both return the shared empty array, so the caller never has to
        // null-check the result.
        if (groups is null || groups.Count == 0)
            return Array.Empty<DayGroup>();

        // Zero, negative or null overrides fall back to the defaults, so a cap of 0 can never doom
        // every group.
        int maxDays = ResolveMaxDays(maxDaysPerKindUniverse);
        long budget = ResolveMaxTotalBytes(maxTotalBytes);

        // Groups are keyed by (Kind, Universe, Ymd); two input groups with the same key share one
        // doom decision and are both returned.
        var doomed = new HashSet<(string Kind, string Universe, string Ymd)>();

        // Step 1: per-(kind, universe) day-count cap — keep newest maxDays, doom the rest.
        foreach (var byKindUniverse in groups.GroupBy(g => (g.Kind, g.Universe)))
        {
            // Ordinal descending sort on YYYYMMDD text puts the newest day at index 0; this only
            // holds while every Ymd is fixed-width digits.
            var sorted = byKindUniverse
                .OrderByDescending(g => g.Ymd, StringComparer.Ordinal)
                .ToList();
            // With maxDays = 10 and 13 days cached, indices 10..12 (the three oldest) are doomed;
            // with 10 or fewer, nothing is doomed.
            for (int i = maxDays; i < sorted.Count; i++)
            {
                var g = sorted[i];
                doomed.Add((g.Kind, g.Universe, g.Ymd));
            }
        }

        // Step 2: total byte budget across the whole surviving set; evict OLDEST days
        // (lexicographically smallest YMD) across every kind/universe until the total fits.
        var survivors = groups
            .Where(g => !doomed.Contains((g.Kind, g.Universe, g.Ymd)))
            .OrderBy(g => g.Ymd, StringComparer.Ordinal)
            .ThenBy(g => g.Kind, StringComparer.OrdinalIgnoreCase)
            .ThenBy(g => g.Universe, StringComparer.OrdinalIgnoreCase)
            .ToList();

        // Negative byte counts are clamped to zero so a bad size cannot hide real bytes and keep
        // the total under budget.
        long survivorBytes = 0;
        foreach (var g in survivors)
            survivorBytes += Math.Max(0L, g.TotalBytes);

        int evictIndex = 0;
        // Eviction walks oldest first across all kinds/universes; with a 100 MB budget and
        // survivors of 40, 50 and 30 MB, only the 40 MB oldest day goes (120 -> 80 MB).
        while (survivorBytes > budget && evictIndex < survivors.Count)
        {
            var candidate = survivors[evictIndex++];
            // The key is only subtracted the first time it is added, so a repeated key in the
            // input does not subtract its bytes twice.
            if (doomed.Add((candidate.Kind, candidate.Universe, candidate.Ymd)))
            {
                survivorBytes -= Math.Max(0L, candidate.TotalBytes);
            }
        }

        // Nothing hit either cap, so the empty array is returned without a second pass over the
        // groups.
        if (doomed.Count == 0)
            return Array.Empty<DayGroup>();

        // Return in a stable order: oldest YMD first, then kind/universe, so a caller reporting
        // progress (or cancelling mid-way) deletes the oldest/cheapest garbage first.
        return groups
            .Where(g => doomed.Contains((g.Kind, g.Universe, g.Ymd)))
            .OrderBy(g => g.Ymd, StringComparer.Ordinal)
            .ThenBy(g => g.Kind, StringComparer.OrdinalIgnoreCase)
            .ThenBy(g => g.Universe, StringComparer.OrdinalIgnoreCase)
            .ToList();
    }

    /// <summary>
    /// Resolves the per-kind/universe day cap: <paramref name="overrideMax"/> when it is positive,
    /// else <see cref="MaxDaysPerKindUniverse"/>.
    /// </summary>
    public static int ResolveMaxDays(int? overrideMax = null) =>
        overrideMax is > 0 ? overrideMax.Value : MaxDaysPerKindUniverse;

    /// <summary>
    /// Resolves the total byte budget: <paramref name="overrideMax"/> when it is positive, else
    /// <see cref="MaxTotalBytes"/>.
    /// </summary>
    public static long ResolveMaxTotalBytes(long? overrideMax = null) =>
        overrideMax is > 0L ? overrideMax.Value : MaxTotalBytes;
}
