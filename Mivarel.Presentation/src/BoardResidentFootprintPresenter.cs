namespace Mivarel.Presentation;

/// <summary>
/// 盘面 Tab 常驻内存：热快照必须保留在数据网关（<see cref="Mivarel.Application.NavStore.RetrospectGatewayHub.CreateBoardWorkWindowVmFromFeed"/>），
/// UI 只持 UI 镜像；本类仅算「切走时释放多少显示 VM」，供台账与基准探针解释 <c>GoodsVmCache</c> 残留。
/// </summary>
public static class BoardResidentFootprintPresenter
{
    /// <summary>热区 Tab 切走不释放；其余 Tab 切走释放（以 <see cref="LegacyBoardSectionFlagsPresenter"/> 的热区判据为准）。</summary>
    public static bool ShouldReleaseDisplayOnLeave(Mivarel.Application.NavStore.LegacyBoardSection section)
        => !LegacyBoardSectionFlagsPresenter.IsHotTab(section);

    /// <summary>KPI 文本：热区应对齐源缓存；谷值家族切走后允许 <c>display &lt; source</c>。</summary>
    public static string FormatBaselineProbe(
        int latestSource,
        int latestDisplay,
        int moneySource,
        int moneyDisplay,
        int guzhiSource,
        int guzhiDisplay,
        int keypadEntries,
        int otherDisplayTotal)
        => $"board-resident-baseline hotLatest={latestSource}/{latestDisplay} hotMoney={moneySource}/{moneyDisplay} guzhi={guzhiSource}/{guzhiDisplay} keypad={keypadEntries} otherDisplay={otherDisplayTotal} policy=keep-hot-display,release-hidden-display";
}
