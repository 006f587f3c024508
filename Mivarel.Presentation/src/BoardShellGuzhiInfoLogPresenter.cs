/*
 * Formats the two INFO probe lines of the GuZhi soft-refresh path: the rows applied after deferral
 * and the reason a refresh was enqueued.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 估值异窗软刷新路径上的 INFO 级探针（窗口 handler 仅 PerformanceOps.Info）。
/// </summary>
public static class BoardShellGuzhiInfoLogPresenter
{
    public static string BuildDeferredRowsAppliedLog(int displayRows, int sourceRows) =>
        string.Create(CultureInfo.InvariantCulture, $"guzhi-deferred-rows-applied display={displayRows} source={sourceRows}");

    /// <summary>
    /// The reason is inserted verbatim, and null yields an empty value.
    /// </summary>
    public static string BuildSoftRefreshEnqueueLog(string reason) =>
        $"guzhi-soft-refresh-enqueue reason={reason}";
}
