/*
 * Decides whether a snapshot has outlived its lifetime, defaulting to the current UTC time and
 * DefaultTtl; IsFresh returns the opposite result.
 */
namespace Mivarel.Application.Funds;

using System;

/// <summary>Whether a source snapshot must refresh before serving stale data.</summary>
public static class OnlineSnapshotFreshness
{
    /// <summary>Default lifetime of a loaded snapshot.</summary>
    public static readonly TimeSpan DefaultTtl = TimeSpan.FromMinutes(20);

    public static bool IsStale(
        DateTimeOffset? loadedAt,
        DateTimeOffset? now = null,
        TimeSpan? ttl = null)
    {
        if (loadedAt is null)
        {
            return true;
        }

        var reference = now ?? DateTimeOffset.UtcNow;
        var limit = ttl ?? DefaultTtl;
        // A zero or negative lifetime makes any snapshot stale, even one loaded at the reference
        // time.
        if (limit <= TimeSpan.Zero)
        {
            return true;
        }

        // The boundary counts as stale: loaded at 10:00 and checked at 10:20 with the default 20
        // minutes gives exactly the limit, so true.
        return reference - loadedAt.Value >= limit;
    }

    public static bool IsFresh(
        DateTimeOffset? loadedAt,
        DateTimeOffset? now = null,
        TimeSpan? ttl = null) =>
        !IsStale(loadedAt, now, ttl);
}
