/*
 * Builds the text of diagnostic lines for company-list bootstrap: silent background refreshes,
 * ensure and segment failures, gm and other counts, and disk cache hits, loads and saves. Every
 * builder interpolates its arguments under InvariantCulture, so ints and bools print the same on
 * any machine. Strings go in verbatim, with no quoting or escaping, so a message containing a line
 * break spans several lines.
 */
using System.Globalization;

namespace Mivarel.Presentation
{
    /// <summary>
    /// <c>FundCompanyBootstrapDiag</c> 诊断日志行生成器。
    /// 覆盖「静默后台再拉」「预热 ensure 出错」「计数」与列表磁盘缓存等日志。
    /// </summary>
    public static class FundCompanyBootstrapDiagLogPresenter
    {
        /// <summary>
        /// The segment text follows "segment=" as given: "A" gives "silent-refresh rebound
        /// segment=A".
        /// </summary>
        public static string BuildSilentRefreshReboundLog(string segment)
            => string.Create(CultureInfo.InvariantCulture, $"silent-refresh rebound segment={segment}");

        /// <summary>
        /// Example: ("A", "IOException", "disk full") gives "ensure A IOException: disk full".
        /// </summary>
        public static string BuildEnsureFailLog(string segment, string exceptionType, string message)
            => string.Create(CultureInfo.InvariantCulture, $"ensure {segment} {exceptionType}: {message}");

        /// <summary>
        /// Carries no segment, only the "exceptionType: message" tail that the other failure lines
        /// also end with.
        /// </summary>
        public static string BuildFailLog(string exceptionType, string message)
            => string.Create(CultureInfo.InvariantCulture, $"{exceptionType}: {message}");

        /// <summary>
        /// Single-count form; BuildChromeCountsLog prints gm in the same gm=N shape, followed by qs
        /// and pe.
        /// </summary>
        public static string BuildGmCountLog(int gm)
            => string.Create(CultureInfo.InvariantCulture, $"gm={gm}");

        /// <summary>
        /// keepOld prints as True or False: ("A", "ok", true, "HttpRequestException", "timeout")
        /// gives "silent-refresh A/ok keep-old=True HttpRequestException: timeout".
        /// </summary>
        public static string BuildSilentRefreshKeepOldLog(
            string segment, string navStatus, bool keepOld, string exceptionType, string message)
            => string.Create(
                CultureInfo.InvariantCulture,
                $"silent-refresh {segment}/{navStatus} keep-old={keepOld} {exceptionType}: {message}");

        /// <summary>
        /// Example: (3, 0, 12) gives "gm=3 qs=0 pe=12".
        /// </summary>
        public static string BuildChromeCountsLog(int gm, int qs, int pe)
            => string.Create(CultureInfo.InvariantCulture, $"gm={gm} qs={qs} pe={pe}");

        /// <summary>读盘成功后写一行。</summary>
        public static string BuildCompanyListHydrateLog(string segment, string navStatus, int diskRows)
            => string.Create(
                CultureInfo.InvariantCulture,
                $"company-list-hydrate segment={segment} nav={navStatus} rows={diskRows}");

        /// <summary>预热某段软失败。保留 exceptionType 方便定位。</summary>
        public static string BuildSegmentSoftFailLog(string segment, string exceptionType, string message)
            => string.Create(CultureInfo.InvariantCulture, $"{segment} soft-fail {exceptionType}: {message}");

        // ---------------- 列表磁盘缓存观测 ----------------

        /// <summary>列表缓存命中。</summary>
        public static string BuildCompanyListCacheHitLog(string segment, string navStatus, int rows, string loadedAt)
            => string.Create(
                CultureInfo.InvariantCulture,
                $"company-list-cache-hit segment={segment} nav={navStatus} rows={rows} loadedAt={loadedAt}");

        /// <summary>列表缓存加载异常。</summary>
        public static string BuildCompanyListCacheLoadFailLog(string segment, string navStatus, string exceptionType, string message)
            => string.Create(
                CultureInfo.InvariantCulture,
                $"company-list-cache-load-fail segment={segment} nav={navStatus} {exceptionType}: {message}");

        /// <summary>列表缓存已落盘。</summary>
        public static string BuildCompanyListCacheSavedLog(string segment, string navStatus, int rows)
            => string.Create(
                CultureInfo.InvariantCulture,
                $"company-list-cache-saved segment={segment} nav={navStatus} rows={rows}");

        /// <summary>列表缓存写盘失败。</summary>
        public static string BuildCompanyListCacheSaveFailLog(string segment, string navStatus, string exceptionType, string message)
            => string.Create(
                CultureInfo.InvariantCulture,
                $"company-list-cache-save-fail segment={segment} nav={navStatus} {exceptionType}: {message}");
    }
}
