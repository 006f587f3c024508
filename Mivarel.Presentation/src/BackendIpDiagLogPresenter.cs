/*
 * Builds the diagnostic log lines for backend IP warm-up, endpoint client rebuilds, per-tag IP
 * changes, failure escalation and domain fallback. Every method returns a new string and keeps no
 * state. The lines that carry numbers go through string.Create with InvariantCulture, so counts
 * and milliseconds always format the same way whatever the machine locale.
 */
using System.Globalization;

namespace Mivarel.Presentation;

public static class BackendIpDiagLogPresenter
{
    public static string BuildRebuildSkippedPrefsOverrideLog()
        => "rebuild skipped prefs-override";

    public static string BuildClientsRebuiltLog()
        => "clients rebuilt after endpoint change";

    public static string BuildRebuildFailedLog(string message)
        => $"rebuild failed: {message}";

    /// <summary>
    /// A null ip prints as the literal text (null). For example, 12 ms, 1 resolved, no ip and 3
    /// candidates give backend-ip-warmup ms=12 resolved=1 ip=(null) candidates=3.
    /// </summary>
    public static string BuildWarmupLog(
        long elapsedMs,
        int resolved,
        string? ip,
        int candidates)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"backend-ip-warmup ms={elapsedMs} resolved={resolved} ip={ip ?? "(null)"} candidates={candidates}");

    public static string BuildSkippedEmptyRedisLog(string logTag)
        => $"{logTag} skipped empty-redis";

    /// <summary>
    /// A null previous prints as (null), so the first IP seen for a tag still logs as a change from
    /// a visible placeholder.
    /// </summary>
    public static string BuildIpChangedLog(string logTag, string? previous, string next)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"{logTag} old={previous ?? "(null)"} new={next}");

    public static string BuildSkippedNoCachedIpLog(string logTag, string reason)
        => $"{logTag} skipped {reason} (no cached ip)";

    /// <summary>
    /// failures and threshold print as a ratio, so 2 failures against a threshold of 3 reads
    /// failures=2/3.
    /// </summary>
    public static string BuildFailureEscalationLog(
        string logTag,
        string reason,
        string ip,
        int failures,
        int threshold)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"{logTag} {reason} ip={ip} failures={failures}/{threshold}");

    public static string BuildDomainFallbackLog(string logTag, string previous)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"{logTag} domain-fallback after dead ip={previous}");
}
