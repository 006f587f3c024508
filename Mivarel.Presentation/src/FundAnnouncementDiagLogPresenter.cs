/*
 * Formats single-line diagnostic messages for the announcement list's ensure and load steps as
 * space-separated key=value pairs. Every builder formats through the invariant culture, so the
 * output does not depend on the user's locale. String values are inserted as given, without
 * quoting.
 */
using System.Globalization;

namespace Mivarel.Presentation;

public static class FundAnnouncementDiagLogPresenter
{
    /// <summary>
    /// The "gate" skip reason records three counters and the universe, while "fresh" records only
    /// the row count.
    /// </summary>
    public static string BuildEnsureSkipGateLog(int list, int article, int loading, string universe)
        => string.Create(CultureInfo.InvariantCulture, $"ensure-skip reason=gate list={list} article={article} loading={loading} universe={universe}");

    public static string BuildEnsureSkipFreshLog(int rows, string universe)
        => string.Create(CultureInfo.InvariantCulture, $"ensure-skip reason=fresh rows={rows} universe={universe}");

    /// <summary>
    /// 已有缓存时的静默复拉日志（<c>mode=silent-stale</c>），与
    /// <see cref="BuildEnsureReloadColdLog"/> 的 <c>mode=cold</c> 区分。
    /// </summary>
    public static string BuildEnsureReloadSilentStaleLog(int rows, string universe)
        => string.Create(CultureInfo.InvariantCulture, $"ensure-reload mode=silent-stale rows={rows} universe={universe}");

    public static string BuildEnsureReloadColdLog(string universe)
        => string.Create(CultureInfo.InvariantCulture, $"ensure-reload mode=cold universe={universe}");

    /// <summary>
    /// The page appears as pageIndex/totalPages; for example, page 2 of 5 is written "page=2/5".
    /// </summary>
    public static string BuildPageLoadedLog(
        string universe,
        int rows,
        int display,
        int total,
        int pageIndex,
        int totalPages,
        int recent,
        int partial)
        => string.Create(CultureInfo.InvariantCulture, $"page-loaded universe={universe} rows={rows} display={display} total={total} page={pageIndex}/{totalPages} recent={recent} partial={partial}");

    /// <summary>
    /// The exception type and message follow the key=value pairs as "Type: message", so the message
    /// runs to the end of the line.
    /// </summary>
    public static string BuildPageFailedLog(string universe, int rows, string exceptionType, string message)
        => string.Create(CultureInfo.InvariantCulture, $"page-failed universe={universe} rows={rows} {exceptionType}: {message}");
}
