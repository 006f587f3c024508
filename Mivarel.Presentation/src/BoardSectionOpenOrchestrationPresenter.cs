namespace Mivarel.Presentation;

/// <summary>
/// 盘面分区打开的 <b>同步、可验收</b> 决策切面：
/// 它刻意不触达 UI 对象，因此可以直接在单测里断言「回到最新 vs 回到谷值」这类离散分支是否按旧契约走。
/// </summary>
public static class BoardSectionOpenOrchestrationPresenter
{
    /// <summary>
    /// 入口形态判据，与「当前分区 + caller 的强刷声明」两个事实对齐，旧实现方法名只有
    /// 「两分支 if/else」，跨处入口时容易默认走错分支，故单独暴露切面。
    /// </summary>
    public static BoardSectionOpenEntryMode DecideEntryMode(bool sectionChanged, bool forceReload)
    {
        // Only a change of section leads to SectionChanged. forceReload on its own keeps the same
        // section.
        if (!sectionChanged && !forceReload)
        {
            return BoardSectionOpenEntryMode.SameSectionStay;
        }
        else if (!sectionChanged && forceReload)
        {
            return BoardSectionOpenEntryMode.SameSectionForceReload;
        }
        return BoardSectionOpenEntryMode.SectionChanged;
    }

    /// <summary>
    /// 三模式（盘面/谷值分区）下「同分区留屏」单拍内必须尝试的互斥动作序列。
    /// 该 plan 抽象仅用于防止「谷值数据已到达却错把当前谷值分区覆盖为盘面数据」这类回归（详见
    /// <c>BoardSectionOpenOrchestrator.ExecuteSameSectionStayPlan</c>）。
    /// </summary>
    public static BoardSectionSameStayPlan DecideSameStayActions(bool overlayActive, bool isRealtimeValue, bool refreshIfChanged)
    {
        // The refresh needs both conditions true. The non-short-circuit & has the same result here
        // because the operands are plain bools.
        return new BoardSectionSameStayPlan(
            RevealOverlayWorkspace: overlayActive,
            EnqueueGuZhiSoftRefresh: isRealtimeValue & refreshIfChanged);
    }

    /// <summary>
    /// 单分区强刷缓存判据：
    /// 公共宇宙缓存只要已经被换成物理二进制源，无论当前 universe 选择是 universe / board / guzhi / mina，
    /// 都不应再被中心机制缓存 code/profile 压制；否则会出现 offline smoke 里 <c>K_UNIVERSE_PUBLIC_OFFLINE_SOURCE</c>
    /// 命中后，<c>K_BOARD_SECTION_OPEN_CACHE=false</c> 仍沿旧缓存跳过 <c>open…chain</c>。
    /// </summary>
    public static bool DecideUniverseForceReloadCacheReady(bool isPublicUniverse, bool cacheIsBinarySource)
        => isPublicUniverse && cacheIsBinarySource;

    /// <summary>
    /// 热寻址默认子 Tab 入口的 warm-activate 分支条件：
    /// 可 warm-activate 且 <paramref name="refreshIfChanged"/> 为 <c>true</c> 时走 warm-activate 路径。
    /// </summary>
    public static bool DecideEnterWarmActivatePath(bool canWarmActivate, bool refreshIfChanged)
        => canWarmActivate && refreshIfChanged;
}
