/*
 * Formats startup and main-window diagnostic log lines as plain strings, and nothing here writes
 * or stores them. Every builder uses string.Create with the invariant culture, so decimals always
 * use a dot and timestamps use the round-trip "O" format whatever the user's locale. Values are
 * placed as key=value fields after a fixed prefix or timestamp.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 主窗口及启动过程日志的纯文本格式；此处只产出格式化后的字符串。
/// </summary>
public static class StartupResidualLogPresenter
{
    public const string DeferredTitleLogoDoneLog = "mainwin-deferred-titlelogo done";

    public static string BuildDeferredInitLog(long ms, double allocMb)
    {
        // F2 rounds to two decimals, so allocMb 3.14159 is written as allocMb=3.14. allocKind is
        // always written as perThread.
        return string.Create(
            CultureInfo.InvariantCulture,
            $"mainwin-deferred-init ms={ms} allocMb={allocMb:F2} allocKind=perThread");
    }

    /// <summary>软失败的形状：<c>{action} soft-fail {message}</c>。</summary>
    public static string BuildMessageOnlySoftFailLog(string action, string message)
    {
        // Action and message are inserted verbatim, so a message containing spaces or line breaks
        // is not escaped.
        return string.Create(
            CultureInfo.InvariantCulture,
            $"{action} soft-fail {message}");
    }

    public static string BuildMainWinCtorLog(string stage, long ms, long total, double allocMb)
    {
        // Stage is written unquoted, so a stage name with spaces would split the key=value fields.
        // ms and total are written as whole numbers.
        return string.Create(
            CultureInfo.InvariantCulture,
            $"mainwin-ctor stage={stage} ms={ms} total={total} allocMb={allocMb:F2} allocKind=perThread");
    }

    /// <summary>目录预取软失败的形状：<c>catalog-prefetch soft-fail {exceptionType}: {message}</c>。</summary>
    public static string BuildCatalogPrefetchSoftFailLog(string exceptionType, string message)
    {
        // A colon separates the exception type from its message, giving for example
        // catalog-prefetch soft-fail IOException: disk full.
        return string.Create(
            CultureInfo.InvariantCulture,
            $"catalog-prefetch soft-fail {exceptionType}: {message}");
    }

    /// <summary>预热成交对话框后写的启动审计。</summary>
    public static string BuildDealDialogPrewarmStartupLog(DateTimeOffset now, int count, long elapsedMs)
    {
        // The bracketed timestamp uses the round-trip O format including the offset, so lines
        // written under different time zones still compare exactly.
        return string.Create(
            CultureInfo.InvariantCulture,
            $"[{now:O}] deal-dialog-prewarm count={count} elapsedMs={elapsedMs}");
    }

    /// <summary>
    /// Shell 早期套用用户保存主题后写的启动审计。
    /// </summary>
    public static string BuildRootThemeEarlyStartupLog(DateTimeOffset now, string theme)
    {
        // source is always ui-appearance; only the theme name varies.
        return string.Create(
            CultureInfo.InvariantCulture,
            $"[{now:O}] [StartupTrace] root-theme-early theme={theme} source=ui-appearance");
    }

    /// <summary>
    /// 单行启动性能记录：进程启动到 main、main 到应用构造结束的耗时以及各标记点。
    /// </summary>
    public static string BuildBootProfilerFlushStartupLog(
        DateTimeOffset now,
        long processStartToMainMs,
        long mainToAppCtorEndMs,
        IReadOnlyList<(string Label, long RelativeMs)> marks)
    {
        // A negative duration is written as a question mark instead of a number, so -1 gives
        // processStart->main=?.
        var processSegment = processStartToMainMs < 0
            ? "processStart->main=?"
            : string.Create(CultureInfo.InvariantCulture, $"processStart->main={processStartToMainMs}");
        // Each mark becomes label=ms, and the marks are joined with single spaces. Two marks give
        // marks=[a=12 b=40], and no marks give marks=[].
        var segments = new string[marks.Count];
        for (var i = 0; i < marks.Count; i++)
        {
            segments[i] = string.Create(CultureInfo.InvariantCulture, $"{marks[i].Label}={marks[i].RelativeMs}");
        }
        var marksJoined = string.Join(' ', segments);
        return string.Create(
            CultureInfo.InvariantCulture,
            $"[{now:O}] [boot] {processSegment} main->appCtorEnd={mainToAppCtorEndMs} marks=[{marksJoined}]");
    }

    /// <summary>
    /// 启动时间线标记的纯文本格式。
    /// </summary>
    public static string BuildStartupTimelineMarkLog(string label, long relativeMs)
    {
        // Uses the same [StartupTimeline] prefix as StartupTimelineStagePresenter, but takes a
        // free label instead of a stage= field.
        return string.Create(CultureInfo.InvariantCulture, $"[StartupTimeline] {label} t={relativeMs}");
    }

    /// <summary>
    /// 目录预取应用后写的启动审计：applied/fromCache、allocMb 及各阶段的分配差分。
    /// </summary>
    public static string BuildCatalogPrefetchAppliedStartupLog(
        DateTimeOffset now,
        bool applied,
        bool fromCache,
        double allocMb,
        double kickAllocMb,
        double coreIndustryMb,
        double coreEntriesMb,
        double coreApplyMb,
        double coreSaveMb,
        double processUpperMb)
    {
        // The booleans print as True or False. The five phase values share one bracketed list, and
        // each is rounded to two decimals.
        return string.Create(
            CultureInfo.InvariantCulture,
            $"[{now:O}] catalog-prefetch applied={applied} fromCache={fromCache} allocMb={allocMb:F2} allocKind=perThread "
            + $"phases=[kickoff={kickAllocMb:F2},coreIndustry={coreIndustryMb:F2},coreEntries={coreEntriesMb:F2},coreApply={coreApplyMb:F2},coreSave={coreSaveMb:F2}] "
            + $"processUpperMb={processUpperMb:F2}");
    }
}
