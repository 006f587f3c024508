namespace Mivarel.Presentation;

/// <summary>
/// 启动步骤 / 阶段的状态。
/// </summary>
public enum StartupStepStatus
{
    Pending,
    Running,
    Succeeded,
    Failed
}
