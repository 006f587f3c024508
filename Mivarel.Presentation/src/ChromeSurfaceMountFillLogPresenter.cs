/*
 * Formats one-line log messages for surface prewarm mount and fill phases. Most start with the
 * caller-supplied ISO timestamp in brackets and end with elapsed milliseconds, and the host only
 * appends them. The timestamped builders use InvariantCulture so their numbers do not depend on
 * the current culture.
 */
namespace Mivarel.Presentation;

/// <summary>
/// S 잠금(DATE_FILTER_CHROME) — shell 표면 mount/fill 로그 문구 SoT.
/// host 는 <c>AppendLog</c> + soft-fail 만 유지한다.
/// </summary>
public static class ChromeSurfaceMountFillLogPresenter
{
    public static string BuildMountLog(string isoNow, string key, long elapsedMs) =>
        string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"[{isoNow}] surface-prewarm key={key} phase=mount elapsedMs={elapsedMs}");

    public static string BuildSettingsLog(string isoNow, long elapsedMs) =>
        string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"[{isoNow}] surface-prewarm key=WarmSettings elapsedMs={elapsedMs}");

    public static string BuildRatingFillLog(
        string isoNow,
        int totalRows,
        string ratingDate,
        string universe,
        long elapsedMs) =>
        string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"[{isoNow}] surface-fill key=WarmRating phase=fill total={totalRows} ratingDate={ratingDate} universe={universe} elapsedMs={elapsedMs}");

    /// <summary>
    /// The indexRows count is written as total, and change=lazy-on-demand is a fixed literal rather
    /// than a parameter.
    /// </summary>
    public static string BuildManagerFillLog(
        string isoNow,
        int indexRows,
        string ratingDate,
        long elapsedMs) =>
        string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"[{isoNow}] surface-fill key=WarmManager phase=fill total={indexRows} change=lazy-on-demand ratingDate={ratingDate} elapsedMs={elapsedMs}");

    /// <summary>
    /// Three row counts share one line under the keys gm, qs and pe, in that order.
    /// </summary>
    public static string BuildCompanyFillLog(
        string isoNow,
        int publicGmRows,
        int qsAssetRows,
        int privatePeRows,
        long elapsedMs) =>
        string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"[{isoNow}] surface-fill key=WarmCompany phase=fill gm={publicGmRows} qs={qsAssetRows} pe={privatePeRows} elapsedMs={elapsedMs}");

    public static string BuildCompanyInactiveDeferredLog(string isoNow, long elapsedMs) =>
        string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"[{isoNow}] surface-fill key=WarmCompany phase=inactive-deferred elapsedMs={elapsedMs}");

    /// <summary>
    /// The soft-fail builders carry no timestamp or elapsed time, and they interpolate only
    /// strings, so culture does not affect them.
    /// </summary>
    public static string BuildCompanyInactiveSoftFailLog(string exceptionType, string message) =>
        $"company inactive deferred soft-fail {exceptionType}: {message}";

    /// <summary>
    /// The key is written first so the failing surface can be told apart from the exception text
    /// that follows.
    /// </summary>
    public static string BuildFillSoftFailLog(string key, string exceptionType, string message) =>
        $"surface-fill soft-fail key={key} {exceptionType}: {message}";
}
