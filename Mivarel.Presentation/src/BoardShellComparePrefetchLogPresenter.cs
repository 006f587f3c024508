/*
 * Builds the board shell's tab-prefetch and compare log lines from section, counts and sample
 * codes. Each method only formats a string and keeps no state.
 */
using System.Globalization;
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>
/// 会话壳 compare / prefetch / warm probe 日志（窗口 handler 仅 PerformanceOps.Info）。
/// 物化与 notify 语义见 BoardNavMaterializeGuard / BoardCompareEntryContract。
/// </summary>
public static class BoardShellComparePrefetchLogPresenter
{
    public static string BuildTabPrefetchLog(LegacyBoardSection section, int rows) =>
        string.Create(CultureInfo.InvariantCulture, $"board-tab-prefetch section={section} rows={rows}");

    /// <summary>compare notify 成功发布后必须记账；0 通知采集停摆。</summary>
    public static string BuildCompareNotifyEmptyLog(LegacyBoardSection section) =>
        $"board-compare-notify-after-bind section={section} notified=0 reason=empty-display";

    /// <summary>
    /// This is the non-empty counterpart, and notified is the count passed in, so a zero here
    /// prints notified=0 without the empty-display reason.
    /// </summary>
    public static string BuildCompareNotifyLog(LegacyBoardSection section, int notified) =>
        string.Create(CultureInfo.InvariantCulture, $"board-compare-notify-after-bind section={section} notified={notified}");

    /// <summary>
    /// The samples are joined with commas exactly as given, a null sample leaves an empty slot, and
    /// matchDisplay prints as True or False.
    /// </summary>
    public static string BuildCompareProbeAfterBindLog(
        bool matchDisplay,
        string sample0,
        string sample1,
        string sample2) =>
        $"board-compare-probe stage=after-bind-itemsSource matchDisplay={matchDisplay} " +
        $"displaySamples={sample0},{sample1},{sample2}";
}
