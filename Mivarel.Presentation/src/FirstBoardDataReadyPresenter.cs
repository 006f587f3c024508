/*
 * Supplies a 50 ms poll interval, a readiness test and log lines for waiting at cold start until
 * the first board has rows. A row count of 0 is not ready and 1 already is.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 冷启时等第一屏板块数据加载至<b>可读</b>的轮询与日志。
/// 「可读」= 可枚举行数大于 0,不要求必须是「已收盘」行。
/// </summary>
public static class FirstBoardDataReadyPresenter
{
    public const int PollDelayMs = 50;

    public static bool IsDisplayReady(int displayRowCount) => displayRowCount > 0;

    /// <summary>
    /// timeoutMs prints with F0, so 1500.6 logs as 1501; the timeout line, unlike begin and ready,
    /// carries no timestamp prefix.
    /// </summary>
    public static string BuildWaitBeginLog(string isoNow, string section, double timeoutMs)
        => string.Create(CultureInfo.InvariantCulture, $"[{isoNow}] first-board-data wait begin section={section} timeoutMs={timeoutMs:F0}");

    public static string BuildReadyLog(string isoNow, string section, int rows, long elapsedMs)
        => string.Create(CultureInfo.InvariantCulture, $"[{isoNow}] first-board-data ready section={section} rows={rows} elapsedMs={elapsedMs}");

    public static string BuildTimeoutLog(string section, int rows, long elapsedMs)
        => string.Create(CultureInfo.InvariantCulture, $"first-board-data timeout section={section} rows={rows} elapsedMs={elapsedMs}");
}
