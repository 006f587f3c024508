/*
 * Five phases; Unauthenticated is 0 and the default value.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 数据面板的可见阶段。
/// </summary>
public enum PanelVisualPhase
{
    Unauthenticated,
    Loading,
    Empty,
    Content,
    Failed
}
