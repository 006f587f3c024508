/*
 * Formats log lines for deferred surface work, both fill and prewarm, each keyed by a
 * caller-supplied key. Success lines start with a bracketed timestamp that the caller passes in as
 * text, so a given input always produces the same output. Soft-fail lines carry no timestamp and
 * give the exception type and message as free text.
 */
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Mivarel.Presentation;

/// <summary>Surface 延后预热 / 填充日志行（Pc SurfaceFillHelpers、PrewarmSurfacePostShellPaint、GuzhiRefreshOrchestrator 等）。格式锁定见 SurfaceDeferredWorkLogPresenterTests。</summary>
public static class SurfaceDeferredWorkLogPresenter
{
    /// <summary>
    /// For example, ("T", "Rating", "n=3", 12) gives "[T] surface-fill key=Rating ok detail=n=3
    /// elapsedMs=12", because detail is inserted unescaped.
    /// </summary>
    public static string BuildFillOkLog(string isoNow, string key, string detail, long elapsedMs) =>
        string.Create(CultureInfo.InvariantCulture, $"[{isoNow}] surface-fill key={key} ok detail={detail} elapsedMs={elapsedMs}");

    public static string BuildFillSoftFailLog(string key, string exceptionType, string message, long elapsedMs) =>
        string.Create(CultureInfo.InvariantCulture, $"surface-fill soft-fail key={key} {exceptionType}: {message} elapsedMs={elapsedMs}");

    public static string BuildPrewarmOkLog(string isoNow, string key, string detail, long elapsedMs) =>
        string.Create(CultureInfo.InvariantCulture, $"[{isoNow}] surface-prewarm-deferred key={key} ok detail={detail} elapsedMs={elapsedMs}");

    public static string BuildPrewarmSoftFailLog(string key, string exceptionType, string message, long elapsedMs) =>
        string.Create(CultureInfo.InvariantCulture, $"surface-prewarm-deferred soft-fail key={key} {exceptionType}: {message} elapsedMs={elapsedMs}");

    /// <summary>
    /// The guzhi and action-overlay failure lines carry neither a key nor an elapsed time.
    /// </summary>
    public static string BuildGuzhiDeferredSoftFailLog(string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"guzhi deferred prewarm soft-fail {exceptionType}: {message}");

    public static string BuildActionOverlaySoftFailLog(string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"action-overlay deferred prewarm soft-fail {exceptionType}: {message}");
}
