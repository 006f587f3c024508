/*
 * Decides whether a realtime event id is new by keeping a bounded set of recent ids plus the last
 * accepted id, so replayed events are dropped.
 */
namespace Mivarel.Application.Accounts;

public static class AccountRealtimeSeenEventIdsRetentionPresenter
{
    /// <summary>
    /// Recent account-realtime delta ids kept for replay de-duplication (transport-only; not account state).
    /// 512 entries is roughly four minutes of normal-day event traffic at ~100-150 events/min.
    /// </summary>
    public const int MaxRecentEventIds = 512;

    /// <summary>
    /// Only positive overrides apply; null, zero or a negative value falls back to 512.
    /// </summary>
    public static int ResolveMaxRecent(int? overrideMax = null) =>
        overrideMax is > 0 ? overrideMax.Value : MaxRecentEventIds;

    /// <summary>
    /// The set and the queue must hold the same ids: the queue keeps insertion order for eviction
    /// and the set gives fast lookup.
    /// </summary>
    public static bool TryAccept(
        HashSet<string> recentSet,
        Queue<string> recentOrder,
        ref string? lastEventId,
        string? eventId,
        int? maxRecent = null)
    {
        ArgumentNullException.ThrowIfNull(recentSet);
        ArgumentNullException.ThrowIfNull(recentOrder);

        // Ids are trimmed before comparing, so " a1 " and "a1" count as one event, and a blank or
        // null id is never accepted.
        var normalized = eventId?.Trim() ?? string.Empty;
        if (string.IsNullOrWhiteSpace(normalized))
        {
            return false;
        }

        if (string.Equals(lastEventId, normalized, StringComparison.Ordinal) || recentSet.Contains(normalized))
        {
            return false;
        }

        var cap = ResolveMaxRecent(maxRecent);
        recentSet.Add(normalized);
        recentOrder.Enqueue(normalized);
        lastEventId = normalized;

        // The oldest ids leave first: with a cap of 2, accepting a, b, c evicts a, so a later
        // replay of a is accepted again.
        while (recentOrder.Count > cap)
        {
            var removed = recentOrder.Dequeue();
            recentSet.Remove(removed);
        }

        return true;
    }
}
