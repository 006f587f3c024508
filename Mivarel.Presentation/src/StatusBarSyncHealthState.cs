namespace Mivarel.Presentation;

/// <summary>
/// 状态栏同步状态；其余状态由 Shell 提供。
/// </summary>
public enum StatusBarSyncHealthState
{
    Idle
}
