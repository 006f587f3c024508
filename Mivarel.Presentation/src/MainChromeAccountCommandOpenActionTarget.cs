namespace Mivarel.Presentation;

/// <summary>
/// 主窗口账户命令的打开目标；其余目标由 Shell 提供。
/// </summary>
public enum MainChromeAccountCommandOpenActionTarget
{
    Unavailable
}
