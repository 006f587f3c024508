namespace Mivarel.Presentation;

/// <summary>账号页主窗停滞探针在从停用恢复为激活时的心跳校准策略（纯展示层，无 WPF / Timer 依赖）。</summary>
public static class AccountTabStallActivationPresenter
{
    /// <summary>
    /// 主窗由停用恢复为激活时返回 true，用于重置心跳锚点。
    /// </summary>
    public static bool ShouldResyncHeartbeatAfterActivation(bool wasDeactivated, bool deactivatedNow)
        => wasDeactivated && !deactivatedNow;

    /// <summary>
    /// 窗口停用时不发射 <c>UiStall</c>。
    /// </summary>
    public static bool ShouldEmitUiStall(bool windowDeactivated) => !windowDeactivated;
}
