namespace Mivarel.Presentation;

/// <summary>
/// 已应用的盘面表头样式；None 为复位值。
/// </summary>
public enum BoardHeaderFaceKind
{
    None
}
