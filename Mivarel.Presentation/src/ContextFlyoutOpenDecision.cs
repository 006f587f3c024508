/*
 * Show is the zero value, and the two Skip members follow it.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 右键菜单打开闸门的决定。
/// </summary>
public enum ContextFlyoutOpenDecision
{
    Show,
    SkipAlreadyOpen,
    SkipDuplicateInputCycle
}
