namespace Mivarel.Presentation;

/// <summary>
/// 启动阶段分组。
/// </summary>
public enum StartupPhaseKey
{
    Foundation,
    Shell,
    Market,
    Personal
}
