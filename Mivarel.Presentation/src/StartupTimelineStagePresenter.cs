/*
 * Maps startup timeline stages to fixed kebab-case labels and formats the stage-mark and
 * journey-summary lines under the [StartupTimeline] prefix, using the invariant culture like the
 * other log builders.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// <see cref="StartupTimelineStage"/> 到日志 label 的映射与日志行格式化。
/// </summary>
public static class StartupTimelineStagePresenter
{
    public static string ResolveLabel(StartupTimelineStage stage)
    {
        // Any stage value without a branch is written as unknown instead of throwing.
        return stage switch
        {
            StartupTimelineStage.ProcessLaunch => "process-launch",
            StartupTimelineStage.FirstFrameCommit => "first-frame-commit",
            StartupTimelineStage.FirstBoardDataReady => "first-board-data-ready",
            StartupTimelineStage.HandedOff => "handed-off",
            StartupTimelineStage.FirstScreenVisible => "first-screen-visible",
            _ => "unknown"
        };
    }

    public static string BuildStageMarkLog(StartupTimelineStage stage, long relativeMs)
    {
        // The label comes from ResolveLabel, so a line looks like [StartupTimeline]
        // stage=first-frame-commit t=850.
        return string.Create(
            CultureInfo.InvariantCulture,
            $"[StartupTimeline] stage={ResolveLabel(stage)} t={relativeMs}");
    }

    public static string BuildJourneySummaryLog(
        long processLaunchMs,
        long firstFrameMs,
        long firstBoardDataMs,
        long handedOffMs,
        long firstScreenVisibleMs)
    {
        // The field names differ from the parameter names: firstBoardDataMs is written as
        // dataReady, handedOffMs as handoff and firstScreenVisibleMs as reveal. Values are printed
        // as given, in stage order.
        return string.Create(
            CultureInfo.InvariantCulture,
            $"[StartupTimeline] journey process={processLaunchMs} firstFrame={firstFrameMs} dataReady={firstBoardDataMs} handoff={handedOffMs} reveal={firstScreenVisibleMs}");
    }
}
