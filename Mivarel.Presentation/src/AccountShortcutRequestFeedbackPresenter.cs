/*
 * Turns a workbench route's TargetTab into a feedback plan holding a mid-column status and
 * placeholder overlay text.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 账户快捷入口收到请求后的界面反馈计划：中栏说明与占位页文案。
/// 此类型只表达应展示的反馈，不创建 UI 控件。
/// </summary>
public static class AccountShortcutRequestFeedbackPresenter
{
    /// <summary>
    /// Both texts are always built from the same tab, and the update flag is always true.
    /// </summary>
    public static AccountShortcutRequestFeedbackPlan Build(AccountWorkbenchRoute route) =>
        new(
            ShouldUpdateMidStatus: true,
            MidStatus: AccountShortcutTextHelper.BuildShortcutMidStatus(route.TargetTab),
            PlaceholderOverlayText: AccountShortcutTextHelper.BuildPlaceholderOverlayText(route.TargetTab));
}

/// <summary>
/// 快捷入口请求反馈的纯计划对象。中栏内容和占位页标题分开保存。
/// </summary>
public sealed record AccountShortcutRequestFeedbackPlan(
    bool ShouldUpdateMidStatus,
    string MidStatus,
    string PlaceholderOverlayText);
