/*
 * MarkReady is the zero value, and the four Skip members follow it.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 常规路径下是否把盘面外壳标为已预热。
/// </summary>
public enum BoardShellWarmReadyMarkDecision
{
    MarkReady,
    SkipStaleEpoch,
    SkipMissingSource,
    SkipNonBinary,
    SkipAlreadyReady
}
