namespace Mivarel.Presentation;

/// <summary>
/// Pure menu-command action routing shared by shell handlers and tests.
/// 主题菜单动作路由；shell handler 与测试共用。
/// </summary>
public static class MainChromeMenuCommandActionPresenter
{
    /// <summary>
    /// Builds a pure action plan for a top-level menu command.
    /// 为顶层菜单 command 构造纯动作计划。
    /// </summary>
    public static MainChromeMenuCommandActionPlan Build(
        MainChromeCommandKind commandKind) =>
        commandKind switch
        {
            MainChromeCommandKind.AddCurrentFundToFavorites =>
                MainChromeMenuCommandActionPlan.Create(
                    commandKind,
                    MainChromeMenuCommandActionTarget
                        .AddCurrentFundToFavorites),
            MainChromeCommandKind.RemoveCurrentFundFromFavorites =>
                MainChromeMenuCommandActionPlan.Create(
                    commandKind,
                    MainChromeMenuCommandActionTarget
                        .RemoveCurrentFundFromFavorites),
            MainChromeCommandKind.ImportLocalNavPackages =>
                MainChromeMenuCommandActionPlan.Create(
                    commandKind,
                    MainChromeMenuCommandActionTarget.ImportLocalNavPackages),
            MainChromeCommandKind.ResyncLocalDataPackages =>
                MainChromeMenuCommandActionPlan.Create(
                    commandKind,
                    MainChromeMenuCommandActionTarget.ResyncLocalDataPackages),
            MainChromeCommandKind.RepairCurrentIndexData =>
                MainChromeMenuCommandActionPlan.Create(
                    commandKind,
                    MainChromeMenuCommandActionTarget.RepairCurrentIndexData),
            MainChromeCommandKind.ShowHistManifestDiagnostic =>
                MainChromeMenuCommandActionPlan.Create(
                    commandKind,
                    MainChromeMenuCommandActionTarget
                        .ShowHistManifestDiagnostic),
            MainChromeCommandKind.ShowLinkMonitor =>
                MainChromeMenuCommandActionPlan.Create(
                    commandKind,
                    MainChromeMenuCommandActionTarget.ShowLinkMonitor),
            MainChromeCommandKind.ShowModifyRegistration =>
                MainChromeMenuCommandActionPlan.Create(
                    commandKind,
                    MainChromeMenuCommandActionTarget.ShowModifyRegistration),
            _ =>
                MainChromeMenuCommandActionPlan.Unavailable(commandKind),
        };
}

/// <summary>
/// Pure action plan for one top-level chrome menu command.
/// 顶层 chrome 菜单 command 的纯动作计划。
/// </summary>
public sealed record MainChromeMenuCommandActionPlan(
    bool IsHandled,
    MainChromeCommandKind CommandKind,
    MainChromeMenuCommandActionTarget Target)
{
    /// <summary>Builds a handled action plan.</summary>
    public static MainChromeMenuCommandActionPlan Create(
        MainChromeCommandKind commandKind,
        MainChromeMenuCommandActionTarget target) =>
        new(
            IsHandled: true,
            CommandKind: commandKind,
            Target: target);

    /// <summary>Builds an unhandled action plan.</summary>
    public static MainChromeMenuCommandActionPlan Unavailable(
        MainChromeCommandKind commandKind) =>
        new(
            IsHandled: false,
            CommandKind: commandKind,
            Target: MainChromeMenuCommandActionTarget.Unavailable);
}
