/*
 * Builds one-line key=value diagnostic strings for the listed-fund market panel: layout snapshots,
 * failure messages, quote-apply batches, and filter apply or skip decisions. Every string is
 * formatted with the invariant culture, so numbers use "." and fixed formatting whatever the
 * user's locale, and lines from different machines read the same.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>场内列表诊断日志拼装（纯逻辑）。</summary>
public static class ListedFundMarketPanelDiagLogPresenter
{
    public static string BuildLayoutDiagLog(
        string tag,
        double panelWidth,
        double panelHeight,
        string visibility,
        double opacity,
        bool browse,
        string group,
        string sub,
        int allRows,
        int visible,
        int source,
        int realized,
        double? listWidth,
        double? listHeight,
        double colSum,
        string cols,
        string extra)
    {
        // F0 rounds sizes to whole pixels, so a panel of 812.6 by 400.2 logs "813x400". An empty
        // sub logs "-". A null list width or height formats as an empty string, so two nulls log
        // "list=x".
        var core = string.Create(
            CultureInfo.InvariantCulture,
            $"tag={tag} panel={panelWidth:F0}x{panelHeight:F0} vis={visibility} op={opacity:F1} browse={browse} " +
            $"group={group} sub={(string.IsNullOrEmpty(sub) ? "-" : sub)} allRows={allRows} visible={visible} " +
            $"source={source} realized={realized} list={listWidth:F0}x{listHeight:F0} colSum={colSum:F0} cols=[{cols}]");
        // Extra text is appended after one space only when present, so lines carry no trailing
        // space.
        return string.IsNullOrEmpty(extra) ? core : core + " " + extra;
    }

    /// <summary>
    /// This builder and the two after it differ only in their prefix, which records where the
    /// exception came from.
    /// </summary>
    public static string BuildFailLog(string exceptionType, string message)
    {
        return string.Create(CultureInfo.InvariantCulture, $"fail {exceptionType}: {message}");
    }

    public static string BuildViewportFailLog(string exceptionType, string message)
    {
        return string.Create(CultureInfo.InvariantCulture, $"viewport fail {exceptionType}: {message}");
    }

    public static string BuildRepairFailLog(string exceptionType, string message)
    {
        return string.Create(CultureInfo.InvariantCulture, $"repair fail {exceptionType}: {message}");
    }

    /// <summary>
    /// The short overload logs -1 for the viewport start, end and visible total, marking them as
    /// not supplied.
    /// </summary>
    public static string BuildApplyQuotesLog(int batch, int hit, int deferred, int indexRows, long applyMs)
    {
        return BuildApplyQuotesLog(batch, hit, deferred, indexRows, applyMs, -1, -1, -1);
    }

    public static string BuildApplyQuotesLog(
        int batch,
        int hit,
        int deferred,
        int indexRows,
        long applyMs,
        int viewportStart,
        int viewportEnd,
        int totalVisible)
    {
        return string.Create(
            CultureInfo.InvariantCulture,
            $"apply-quotes batch={batch} hit={hit} deferred={deferred} indexRows={indexRows} applyMs={applyMs} " +
            $"viewportStart={viewportStart} viewportEnd={viewportEnd} totalVisible={totalVisible}");
    }

    public static string BuildFilterApplyLog(
        string group,
        string sub,
        int rows,
        int before,
        bool rebindArg,
        bool rebound,
        long filterMs,
        long sortMs,
        long bindMs,
        long totalMs)
    {
        // Each timing is logged in milliseconds as given; totalMs is passed in, not summed here.
        return string.Create(
            CultureInfo.InvariantCulture,
            $"apply group={group} sub={sub} rows={rows} before={before} " +
            $"rebindArg={rebindArg} rebound={rebound} filterMs={filterMs} sortMs={sortMs} bindMs={bindMs} totalMs={totalMs}");
    }

    /// <summary>
    /// Records the filter inputs and the list and mode flags at the time a filter pass was skipped.
    /// </summary>
    public static string BuildFilterSkipLog(string group, string sub, int rows, bool listNull, bool browseMode)
    {
        return string.Create(
            CultureInfo.InvariantCulture,
            $"skip group={group} sub={sub} rows={rows} listNull={listNull} browse={browseMode}");
    }
}
