/*
 * Limits deferred chrome replay to the section that was probed, and formats the first-frame probe
 * line.
 */
using System.Globalization;
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>
/// <c>board-shell-first-frame</c> 与异帧 chrome 重放门控（Windows BoardWarmAsyncUiScheduling）。
/// </summary>
public static class BoardShellFirstFrameProbeLogPresenter
{
    /// <summary>
    /// Returns false once the current section differs from the probed one, so replay for a stale
    /// section is dropped.
    /// </summary>
    public static bool ShouldApplyDeferredChrome(
        LegacyBoardSection currentSection,
        LegacyBoardSection probedSection) =>
        currentSection == probedSection;

    /// <summary>
    /// The elapsed times and violation count are printed with invariant culture.
    /// </summary>
    public static string BuildNavStoreLog(
        LegacyBoardSection section,
        long firstFrameElapsedMs,
        long handlerElapsedMs,
        int violations) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"board-shell-first-frame section={section} firstFrameElapsedMs={firstFrameElapsedMs} " +
            $"handlerElapsedMs={handlerElapsedMs} violations={violations}");
}
