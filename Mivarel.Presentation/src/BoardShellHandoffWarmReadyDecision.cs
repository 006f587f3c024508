/*
 * Same members and order as BoardShellWarmReadyMarkDecision; MarkReady is the zero value.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 启动交接后是否把盘面外壳标为已预热。
/// </summary>
public enum BoardShellHandoffWarmReadyDecision
{
    MarkReady,
    SkipStaleEpoch,
    SkipMissingSource,
    SkipNonBinary,
    SkipAlreadyReady
}
