/*
 * Supplies the caption texts for the main window's board and quote area: labels for hot-shell and
 * in-memory-cache states, ranking headings and an update notice. Every property is an
 * expression-bodied getter that calls UiMessages.Get with a key and the Chinese text beside it, so
 * the lookup runs again on each read and nothing is stored here.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>主窗口画布/行情区热壳标签与缓存角标常量（<c>UiMessage</c> 邻域）。</summary>
public static class MainWindowBoardShellCopyPresenter
{
    public static string HotShellMoneyNav =>
        UiMessages.Get("MainWindowBoardShellHotShellMoneyNav", "货币净值（热壳）");
    public static string HotShellRealtimeValue =>
        UiMessages.Get("MainWindowBoardShellHotShellRealtimeValue", "实时估值（热壳）");
    public static string HotShellLatestNav =>
        UiMessages.Get("MainWindowBoardShellHotShellLatestNav", "最新净值（热壳）");
    public static string HotShellLatestNavReady =>
        UiMessages.Get("MainWindowBoardShellHotShellLatestNavReady", "最新净值（热壳已就绪）");

    public static string RankSameType => UiMessages.Get("MainWindowBoardShellRankSameType", "同类排名");
    public static string RankSameCategory => UiMessages.Get("MainWindowBoardShellRankSameCategory", "同类型排名");

    /// <summary>
    /// Reuses the change-percent label from MarketChangePctCopyPresenter instead of a key of its
    /// own, so both places show the same text.
    /// </summary>
    public static string RiseLabel => MarketChangePctCopyPresenter.ChangePctLabel;

    public static string UpdatingNav => UiMessages.Get("MainWindowBoardShellUpdatingNav", "正在更新净值");
    public static string CacheMoneyNav => UiMessages.Get("MainWindowBoardShellCacheMoneyNav", "货币净值（内存缓存）");
    public static string CacheFavorite => UiMessages.Get("MainWindowBoardShellCacheFavorite", "自选（内存缓存）");
    public static string CacheMoneyFavorite => UiMessages.Get("MainWindowBoardShellCacheMoneyFavorite", "货币自选（内存缓存）");
    public static string CacheLatestNav => UiMessages.Get("MainWindowBoardShellCacheLatestNav", "最新净值（内存缓存）");
}
