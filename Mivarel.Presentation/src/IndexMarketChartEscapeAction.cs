namespace Mivarel.Presentation;

/// <summary>指数图表上 Esc 的动作。</summary>
public enum IndexMarketChartEscapeAction
{
    None,
    GoBrowse,
    ClearRange
}
