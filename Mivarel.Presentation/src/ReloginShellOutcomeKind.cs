namespace Mivarel.Presentation;

/// <summary>
/// 重新登录外壳的结果；其余结果由 Shell 提供。
/// </summary>
public enum ReloginShellOutcomeKind
{
    Completed
}
