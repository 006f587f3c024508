/*
 * Formats one-line diagnostic log messages for the rating list bootstrap. Each method is a
 * stateless template built with string.Create under invariant culture, so interpolated numbers do
 * not vary with the machine's culture. Lines start with a fixed tag such as ensure, silent-refresh
 * or rating-list-cache-…, followed by key=value fields. Failure variants end in "ExceptionType:
 * message".
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 评级热名单自检诊断日志文案构造（纯函数）。
/// </summary>
public static class FundRatingBootstrapDiagLogPresenter
{
    /// <summary>静默补录重绑成功日志行。</summary>
    public static string BuildSilentRefreshReboundLog(string universe)
    {
        // The universe value is inserted verbatim, with no trimming or null placeholder applied
        // here.
        return string.Create(CultureInfo.InvariantCulture, $"silent-refresh rebound universe={universe}");
    }

    /// <summary>安装阶段异常日志行。</summary>
    public static string BuildEnsureFailLog(string universe, string exceptionType, string message)
    {
        // The universe is written without a "universe=" key, unlike the rating-list lines.
        return string.Create(CultureInfo.InvariantCulture, $"ensure {universe} {exceptionType}: {message}");
    }

    /// <summary>安装完成后仍为空槽日志行。</summary>
    public static string BuildEnsureEmptyAfterLoadLog(string universe)
    {
        return string.Create(CultureInfo.InvariantCulture, $"ensure {universe} empty-after-load");
    }

    /// <summary>异常日志行。</summary>
    public static string BuildFailLog(string exceptionType, string message)
    {
        // This line has no tag and no universe, only the exception type and message, for example
        // "IOException: disk full".
        return string.Create(CultureInfo.InvariantCulture, $"{exceptionType}: {message}");
    }

    /// <summary>静默补录异常日志行（带 code/keep-old 标记）。</summary>
    public static string BuildSilentRefreshKeepOldLog(string code, bool keepOld, string exceptionType, string message)
    {
        // The keepOld flag prints as True or False, as bool formatting does.
        return string.Create(CultureInfo.InvariantCulture, $"silent-refresh {code} keep-old={keepOld} {exceptionType}: {message}");
    }

    /// <summary>热名单装配完成日志行。</summary>
    public static string BuildUniverseLoadedLog(string code, int total, string ratingDate, string method)
    {
        // The total is written as a plain integer. The rating date and method text are printed
        // exactly as passed.
        return string.Create(CultureInfo.InvariantCulture, $"universe={code} total={total} ratingDate={ratingDate} method={method}");
    }

    /// <summary>热名单从磁盘补水日志行。</summary>
    public static string BuildRatingListHydrateLog(string code, int diskRows, string ratingDate)
    {
        // diskRows is the row count read from disk. The rating date is not parsed or reformatted.
        return string.Create(CultureInfo.InvariantCulture, $"rating-list-hydrate universe={code} rows={diskRows} ratingDate={ratingDate}");
    }

    /// <summary>热名单宇宙软失败日志行。</summary>
    public static string BuildUniverseSoftFailLog(string universe, string exceptionType, string message)
    {
        return string.Create(CultureInfo.InvariantCulture, $"universe {universe} soft-fail {exceptionType}: {message}");
    }

    /// <summary>热名单宇宙缓存命中。</summary>
    public static string BuildRatingListCacheHitLog(string code, int rows, string ratingDate)
    {
        // Uses the same field layout as the hydrate and cache-saved lines, so only the leading tag
        // tells them apart.
        return string.Create(CultureInfo.InvariantCulture, $"rating-list-cache-hit universe={code} rows={rows} ratingDate={ratingDate}");
    }

    /// <summary>热名单宇宙磁盘缓存加载失败。</summary>
    public static string BuildRatingListCacheLoadFailLog(string code, string exceptionType, string message)
    {
        // The exception tail matches the ensure and soft-fail lines, keeping "Type: message"
        // parsable the same way.
        return string.Create(CultureInfo.InvariantCulture, $"rating-list-cache-load-fail universe={code} {exceptionType}: {message}");
    }

    /// <summary>热名单宇宙磁盘缓存保存成功。</summary>
    public static string BuildRatingListCacheSavedLog(string code, int rows, string ratingDate)
    {
        return string.Create(CultureInfo.InvariantCulture, $"rating-list-cache-saved universe={code} rows={rows} ratingDate={ratingDate}");
    }

    /// <summary>热名单宇宙磁盘缓存保存失败。</summary>
    public static string BuildRatingListCacheSaveFailLog(string code, string exceptionType, string message)
    {
        return string.Create(CultureInfo.InvariantCulture, $"rating-list-cache-save-fail universe={code} {exceptionType}: {message}");
    }
}
