namespace Mivarel.Presentation;

/// <summary>持仓行右键「关联」菜单的动作；取值由宿主创建。</summary>
public enum AccountHoldingsRelateAction
{
}
