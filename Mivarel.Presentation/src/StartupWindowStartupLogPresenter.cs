/*
 * Builds one-line startup trace messages for the main window, each starting with the round-trip
 * timestamp and the [StartupTrace] tag. FormattableString.Invariant keeps integers, F0 doubles and
 * hex output the same under any user culture. Callers pass in the clock value, so every method is
 * a pure function of its arguments and easy to test.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 主窗口启动阶段 <c>[StartupTrace]</c> 单行组装。
/// <para>
/// 每行以 <c>[授时戳]</c>（<c>O</c> 格式）开头，按 invariant culture 格式化（整数、double F0、hex X）；
/// UI 侧只负责写入该行与吞 IO 异常。
/// </para>
/// </summary>
public static class StartupWindowStartupLogPresenter
{
    public static string BuildSizeRetryRedirectedToParkLog(DateTimeOffset now)
    {
        return FormattableString.Invariant($"[{now:O}] [StartupTrace] startup size retry redirected to park rect (still parked offscreen)");
    }

    public static string BuildStartupWindowSizedLog(DateTimeOffset now, int width, int height, int x, int y)
    {
        return FormattableString.Invariant($"[{now:O}] [StartupTrace] startup window sized {width}x{height} at ({x},{y})");
    }

    public static string BuildInstantResizeToWorkAreaLog(DateTimeOffset now, int workWidth, int workHeight, int workX, int workY, double hostW, double hostH)
    {
        // hostW and hostH use F0, so a layout size such as 1279.6 prints as 1280 (rounded, not cut
        // off).
        return FormattableString.Invariant($"[{now:O}] [StartupTrace] instant resize to work area {workWidth}x{workHeight} at {workX},{workY} hostAfterLayout={hostW:F0}x{hostH:F0}");
    }

    public static string BuildFirstScreenChromeMaximizableRestoredLog(DateTimeOffset now)
    {
        return FormattableString.Invariant($"[{now:O}] [StartupTrace] first-screen chrome maximizable restored");
    }

    public static string BuildFirstScreenPreferredMinimumAppliedLog(DateTimeOffset now, int minWidth, int minHeight)
    {
        return FormattableString.Invariant($"[{now:O}] [StartupTrace] first-screen preferred minimum applied {minWidth}x{minHeight}");
    }

    public static string BuildWindowFrameButtonsLog(DateTimeOffset now, bool removeMinimizeMaximize, long style)
    {
        // A true removeMinimizeMaximize prints minMax=off; style prints as uppercase hex with no
        // padding, so 255 gives 0xFF.
        return FormattableString.Invariant($"[{now:O}] [StartupTrace] window frame buttons minMax={(removeMinimizeMaximize ? "off" : "on")} style=0x{style:X}");
    }
}
