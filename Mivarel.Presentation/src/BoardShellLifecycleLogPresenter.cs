/*
 * Formats the board shell lifecycle probes: prerealization time, header-face activation and shell
 * invalidation.
 */
using System.Globalization;
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>
/// 门面可见后预实现、活动壳无效化与表头皮肤探针（窗口壳层 <c>PerformanceOps.Info</c>）。
/// </summary>
public static class BoardShellLifecycleLogPresenter
{
    /// <summary>预挂 XAML 壳，非 EnsureBoardView 全内容实现。</summary>
    public static string BuildPrerealizeLog(long elapsedMs) =>
        string.Create(CultureInfo.InvariantCulture, $"board-shell-prerealize elapsedMs={elapsedMs} mode=paint-host");

    /// <summary>
    /// kind prints as the enum name and paintChanged prints as True or False.
    /// </summary>
    public static string BuildHeaderFaceActivateLog(BoardHeaderFaceKind faceKind, bool paintChanged) =>
        $"board-header-face s3-activate kind={faceKind} paintChanged={paintChanged}";

    /// <summary>
    /// quiet records whether the invalidation came from a quiet refresh, and the epoch is printed
    /// in invariant culture.
    /// </summary>
    public static string BuildInvalidateLog(int epoch, bool quietRefresh) =>
        string.Create(CultureInfo.InvariantCulture, $"board-shell-invalidate epoch={epoch} quiet={quietRefresh}");
}
