/*
 * Supplies the board shell's section-activation decisions and log lines. It has two whitespace
 * gates for caption date and trade day, a reset of sticky horizontal state that applies to GuZhi
 * only, a per-section hot-shell status label, and two probe strings formatted with invariant
 * culture.
 */
using System.Globalization;
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>
/// 会话壳 handleBoardShellActivate 探针日志（board-shell-activate）。
/// 结构化字段供诊断；窗口 handler 仅构字符串，具体解析见 Application.NavStore / BoardWarmAsyncUiScheduling。
/// </summary>
public static class BoardShellActivateProbeLogPresenter
{
    /// <summary>
    /// Returns false for null, empty or whitespace-only text, so "  " gives false just as null
    /// does.
    /// </summary>
    public static bool ShouldApplyCaptionDate(string? headerText) =>
        !string.IsNullOrWhiteSpace(headerText);

    public static bool ShouldApplyTradeDay(string? tradeDay) =>
        !string.IsNullOrWhiteSpace(tradeDay);

    public static bool ShouldResetStickyHorizontal(LegacyBoardSection section) =>
        section == LegacyBoardSection.GuZhi;

    /// <summary>
    /// MoneyFlow and GuZhi get their own labels, and every other section, including any unlisted
    /// value, falls back to the latest-NAV label.
    /// </summary>
    public static string ResolveHotShellStatusLabel(LegacyBoardSection section) =>
        section switch
        {
            LegacyBoardSection.MoneyFlow => MainWindowBoardShellCopyPresenter.HotShellMoneyNav,
            LegacyBoardSection.GuZhi => MainWindowBoardShellCopyPresenter.HotShellRealtimeValue,
            _ => MainWindowBoardShellCopyPresenter.HotShellLatestNav,
        };

    /// <summary>
    /// Invariant culture keeps the numbers free of culture-specific formatting, and the viewport
    /// field is fixed text rather than an argument.
    /// </summary>
    public static string BuildActivateNavStoreLog(
        LegacyBoardSection section,
        long handlerElapsedMs,
        long ensureMs,
        long flipMs,
        int warmGeneration,
        int displayRowCount) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"board-shell-activate section={section} handlerElapsedMs={handlerElapsedMs} ensureMs={ensureMs} " +
            $"flipMs={flipMs} warmGen={warmGeneration} rows={displayRowCount} viewport=opacity-resident");

    public static string BuildSurfaceActivateInfoLog(
        LegacyBoardSection section,
        long handlerElapsedMs) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"kind=board section={section} handlerElapsedMs={handlerElapsedMs} paintedFrom=memory");
}
