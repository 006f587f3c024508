namespace Mivarel.Presentation;

/// <summary>
/// Chrome 浮层表格单元格的对齐方式。
/// </summary>
public enum ChromeOverlayTableAlign
{
    Left,
    Center,
    Right
}
