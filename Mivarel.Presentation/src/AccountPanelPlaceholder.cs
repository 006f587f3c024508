namespace Mivarel.Presentation;

/// <param name="Phase">当前阶段。</param>
/// <param name="Message">主提示；Ready 阶段为空字符串。</param>
/// <param name="ActionText">本地化动作按钮文案；无动作时为 null。</param>
/// <param name="ShowSkeleton">是否显示加载骨架占位条。</param>
/// <summary>单组账户面板占位展示状态，空态与失败态须明确区分，禁止仅空白无文案。</summary>
public sealed record AccountPanelPlaceholder(
    AccountPanelPhase Phase,
    string Message,
    string? ActionText,
    bool ShowSkeleton)
{
    /// <summary>Ready 阶段不显示占位文案。</summary>
    public bool IsVisible => Phase != AccountPanelPhase.Ready;
}
