/*
 * Five stages, ProcessLaunch (0) through HandedOff, in declaration order.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 启动时间线阶段（用于日志）。
/// </summary>
public enum StartupTimelineStage
{
    ProcessLaunch,
    FirstFrameCommit,
    FirstScreenVisible,
    FirstBoardDataReady,
    HandedOff
}
