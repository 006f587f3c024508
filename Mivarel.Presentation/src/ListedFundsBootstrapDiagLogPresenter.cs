/*
 * Formats one line for the bootstrap diagnostic log, covering catalog load, cache hits, cache
 * saves and hydration, along with their failures. Each method fills a fixed key=value template.
 * The invariant culture keeps the numbers and True/False values independent of the machine's
 * locale.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>bootstrap-diag.log 一行文案（含 listed-funds 缓存回填 / 读写）。</summary>
public static class ListedFundsBootstrapDiagLogPresenter
{
    public static string BuildOkLog(string version, int items) =>
        string.Create(CultureInfo.InvariantCulture, $"ok version={version} items={items}");

    /// <summary>
    /// keepOld is rendered as True or False. The exception type and message are inserted as given,
    /// without escaping.
    /// </summary>
    public static string BuildFailKeepOldLog(bool keepOld, string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"fail keep-old={keepOld} {exceptionType}: {message}");

    /// <summary>
    /// Unlike BuildOkLog, the hydrate and cache lines put items before version.
    /// </summary>
    public static string BuildHydrateLog(int items, string version) =>
        string.Create(CultureInfo.InvariantCulture, $"listed-funds-hydrate items={items} version={version}");

    public static string BuildCacheHitLog(int items, string version) =>
        string.Create(CultureInfo.InvariantCulture, $"listed-funds-cache-hit items={items} version={version}");

    public static string BuildCacheLoadFailLog(string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"listed-funds-cache-load-fail {exceptionType}: {message}");

    public static string BuildCacheSavedLog(int items, string version) =>
        string.Create(CultureInfo.InvariantCulture, $"listed-funds-cache-saved items={items} version={version}");

    public static string BuildCacheSaveFailLog(string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"listed-funds-cache-save-fail {exceptionType}: {message}");
}
