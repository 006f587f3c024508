/*
 * Structure state captions, each fetched through UiMessages.Get on every read with its key and a
 * Chinese default. ResolveStructureState in the ARGB presenter uses the first three.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class IndexMarketPanelStructureCopyPresenter
{
    public static string SupportBroken => UiMessages.Get("IndexMarketPanelStructureSupportBroken", "支撑已破");
    public static string DownChannel => UiMessages.Get("IndexMarketPanelStructureDownChannel", "下跌通道");
    public static string SupportHold => UiMessages.Get("IndexMarketPanelStructureSupportHold", "支撑仍在");
    public static string StructureChange => UiMessages.Get("IndexMarketPanelStructureStructureChange", "结构变化");
}
