/*
 * Chooses which rank-sort state to restore after a board handoff: the live filter state when the
 * current section is the target section, otherwise the cached state.
 */
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>
/// 净值榜单壳层「列表大类」handoff 完成后恢复「是否按近1周涨幅排序」的 UI 状态决策（纯函数）：
/// 当前板块即目标板块时沿用 live 过滤状态，否则取缓存状态。
/// </summary>
public static class HandoffBoardRankSortPresenter
{
    public static LegacyBoardRankSortState Resolve(
        LegacyBoardSection currentSection,
        LegacyBoardSection targetSection,
        LegacyBoardRankSortState liveFilterRank,
        LegacyBoardRankSortState cacheRank)
    {
        return currentSection == targetSection ? liveFilterRank : cacheRank;
    }
}
