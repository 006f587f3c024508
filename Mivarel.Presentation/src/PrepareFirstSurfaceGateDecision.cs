/*
 * Proceed is 0; the other two members each name a reason the prepare is skipped.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 准备首屏页面的闸门决定。
/// </summary>
public enum PrepareFirstSurfaceGateDecision
{
    Proceed,
    SkipNoPendingPair,
    SkipStaleEpoch
}
