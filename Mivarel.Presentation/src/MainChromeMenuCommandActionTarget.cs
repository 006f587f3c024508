/*
 * Unavailable is 0; the other eight members share names with MainChromeCommandKind members but not
 * their numbers, for example AddCurrentFundToFavorites is 1 here and 4 there.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 菜单命令交给 Shell 的处理目标。
/// </summary>
public enum MainChromeMenuCommandActionTarget
{
    Unavailable,
    AddCurrentFundToFavorites,
    RemoveCurrentFundFromFavorites,
    ImportLocalNavPackages,
    ResyncLocalDataPackages,
    RepairCurrentIndexData,
    ShowHistManifestDiagnostic,
    ShowLinkMonitor,
    ShowModifyRegistration
}
