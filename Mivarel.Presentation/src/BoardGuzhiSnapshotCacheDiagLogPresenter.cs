/*
 * Formats diagnostic log lines for the valuation snapshot disk cache, covering hit, load failure,
 * skip, raced skip, save and save failure. Each builder interpolates its arguments into a fixed
 * tag through string.Create with the invariant culture.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>估值快照磁盘缓存 hit / skip / save 诊断（低频）。</summary>
public static class BoardGuzhiSnapshotCacheDiagLogPresenter
{
    /// <summary>
    /// savedAt arrives as a string, so its format is decided by the caller, not here.
    /// </summary>
    public static string BuildCacheHitLog(int items, string dataVer, string savedAt) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"guzhi-snapshot-cache-hit items={items} dataver={dataVer} savedAt={savedAt}");

    public static string BuildCacheLoadFailLog(string exceptionType, string message) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"guzhi-snapshot-cache-load-fail {exceptionType}: {message}");

    /// <summary>
    /// Skip and skip-raced carry the same dataVer and last fields, and only the tag tells the two
    /// cases apart.
    /// </summary>
    public static string BuildCacheSkipLog(string dataVer, string last) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"guzhi-snapshot-cache-skip dataver={dataVer} last={last}");

    public static string BuildCacheSkipRacedLog(string dataVer, string last) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"guzhi-snapshot-cache-skip-raced dataver={dataVer} last={last}");

    /// <summary>
    /// items is printed as an integer count with no grouping separators.
    /// </summary>
    public static string BuildCacheSavedLog(int items, string dataVer) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"guzhi-snapshot-cache-saved items={items} dataver={dataVer}");

    public static string BuildCacheSaveFailLog(string exceptionType, string message) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"guzhi-snapshot-cache-save-fail {exceptionType}: {message}");
}
