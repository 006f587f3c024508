/*
 * Derives the readout toggle's state: it is selected only when the flyout is both preferred and
 * actually visible, and the tooltip text follows that selected state.
 */
namespace Mivarel.Presentation;

/// <summary>AI 读图开关 ToggleButton 状态。</summary>
public static class IndexMarketQuantReadoutTogglePresenter
{
    public const string TooltipWhenClosed = "显示 AI 读图结论浮层";
    public const string TooltipWhenOpen = "关闭 AI 读图浮层";

    public static bool IsToggleSelected(bool visiblePreferred, bool flyoutVisible) =>
        visiblePreferred && flyoutVisible;

    public static string ResolveTooltip(bool selected) =>
        selected ? TooltipWhenOpen : TooltipWhenClosed;
}
