/*
 * Builds the diagnostic log lines for the guzhi surface prewarm: a warning when the row set is
 * empty, and a one-line startup success log. Both use invariant culture, so numbers are formatted
 * the same whatever the user's locale.
 */
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Mivarel.Presentation;

/// <summary>
/// 估值自选页启动预热行集的诊断日志文案（纯文本格式化）。
/// </summary>
public static class GuzhiSurfacePrewarmLogPresenter
{
    /// <summary>行集为空（行数 &lt;= 0）时跳过预热。</summary>
    public static bool ShouldSkipEmpty(int rowCount) => rowCount <= 0;

    public static string BuildSkipEmptyWarn(string hintText)
        => string.Create(CultureInfo.InvariantCulture, $"guzhi-prewarm-skip empty rows hint={hintText}");

    /// <summary>
    /// setRowsMs and layoutMs are always written as -1, and hasSource is printed as 1 or 0.
    /// </summary>
    public static string BuildOkStartupLog(
        string isoNow,
        int rows,
        bool hasSource,
        long loadMs,
        long applyMs,
        long elapsedMs)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"[{isoNow}] surface-prewarm key=WarmGuzhi rows={rows} hasSource={(hasSource ? 1 : 0)} loadMs={loadMs} "
            + $"applyMs={applyMs} setRowsMs=-1 layoutMs=-1 elapsedMs={elapsedMs}");
}
