/*
 * Unavailable (0) or OpenLegacyBoardSection, the single real target.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 工具栏打开动作的目标。
/// </summary>
public enum MainChromeToolbarOpenActionTarget
{
    Unavailable,
    OpenLegacyBoardSection
}
