using System.Collections.Generic;
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

/// <summary>
/// <see cref="TimerBuyCompareWindow"/> 会话状态。
/// 对应原码：<c>assignedValue</c> / <c>firstActivated</c> / <c>session</c> / <c>selectedCodes</c>。
/// 纯数据 POCO，便于 Xunit 端到端摘要测试。
/// </summary>
public sealed class TimerBuyCompareSessionState
{
    /// <summary>当前会话模板（运行时 mutable；每次 Compare 起始由“载入默认三行”覆盖）。</summary>
    public TimerBuyCompareTemplate Template { get; set; } = TimerBuyCompareTemplateDefaults.CreateDefault();

    /// <summary>用户当前选中/参与比较的基金代码列表。</summary>
    public List<string> Codes { get; set; } = new();

    /// <summary>
    /// 原 <c>assignedValue</c>：本次会话是否已执行过一次比较（原值 &lt;=1）。
    /// 对应 shim 30-81「恢复上次会话自动跑」与 shim 83-107「重复设置弹窗」判定。
    /// </summary>
    public bool AlreadyRun { get; set; }

    /// <summary>
    /// 原 <c>settingsDialogOpen</c>：设置子对话框独占重入哨兵（对应 shim 137-153 与
    /// <see cref="TimerBuyCompareWindow"/> OnDestroy 清理）。
    /// </summary>
    public bool SettingsOpen { get; set; }

    /// <summary>Destroy 时统一重置，对应 shim 195-203 OnDestroy。</summary>
    public void Clear()
    {
        // New instances are assigned rather than mutating the old ones. Anything still holding the
        // previous template or list keeps its contents.
        Template = TimerBuyCompareTemplateDefaults.CreateDefault();
        Codes = new();
        AlreadyRun = false;
        // The re-entry sentinel must be reset here. Otherwise the settings dialog would stay
        // blocked for the next session.
        SettingsOpen = false;
    }
}
