namespace Mivarel.Presentation;

/// <summary>
/// 显示面板状态图标的阶段。
/// </summary>
public enum PanelStateGlyphPhase
{
    Empty,
    NoData,
    Failed
}
