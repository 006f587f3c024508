/*
 * Supplies the nav board's user-facing strings: each property passes a message key and a Chinese
 * text to UiMessages.Get. Because the properties are expression-bodied, the lookup runs again on
 * every read rather than once. The two Format methods fetch a template the same way and fill its
 * {0} slot using the current culture.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Application;

public static class NavBoardCopyPresenter
{
    public static string LatestNavEmpty => UiMessages.Get("NavBoardLatestNavEmpty", "最新净值（暂无记录）");
    public static string LatestNavLoadedLocal => UiMessages.Get("NavBoardLatestNavLoadedLocal", "本地最新净值数据已加载。");
    public static string MoneyNavEmpty => UiMessages.Get("NavBoardMoneyNavEmpty", "货币净值（暂无记录）");
    public static string MoneyNavLoadedLocal => UiMessages.Get("NavBoardMoneyNavLoadedLocal", "本地货币净值数据已加载。");
    /// <summary>
    /// The message names the local data file the user must update when the collective money board
    /// has no records.
    /// </summary>
    public static string CollectiveMoneyMissingBin => UiMessages.Get("NavBoardCollectiveMoneyMissingBin", "集合理财货币净值（本地盘无记录，请更新 board.collective.money.bin）");
    public static string NavNotInstalledTitle => UiMessages.Get("NavBoardNavNotInstalledTitle", "净值数据未安装");
    public static string NavNotInstalledBody => UiMessages.Get("NavBoardNavNotInstalledBody", "未安装完整净值数据包");
    public static string NavReadFailed => UiMessages.Get("NavBoardNavReadFailed", "本地净值数据读取失败。");
    public static string MoneyHistory => UiMessages.Get("NavBoardMoneyHistory", "货币历史");
    public static string HistoryNav => UiMessages.Get("NavBoardHistoryNav", "历史净值");
    public static string SelectMoneyForHistory => UiMessages.Get("NavBoardSelectMoneyForHistory", "请先选择货币基金查看历史。");
    public static string SelectFundForHistory => UiMessages.Get("NavBoardSelectFundForHistory", "请先选择基金查看历史。");
    public static string HistoryMissingForFund => UiMessages.Get("NavBoardHistoryMissingForFund", "当前数据包暂无该基金历史记录。");
    public static string HistoryLoadedLocal => UiMessages.Get("NavBoardHistoryLoadedLocal", "本地历史净值数据已加载。");
    public static string MoneyHistoryLoadedLocal => UiMessages.Get("NavBoardMoneyHistoryLoadedLocal", "本地货币历史数据已加载。");
    public static string MoneyNavLoadedOnline => UiMessages.Get("NavBoardMoneyNavLoadedOnline", "在线货币净值快照已加载。");
    public static string LatestNavLoadedOnline => UiMessages.Get("NavBoardLatestNavLoadedOnline", "在线最新净值快照已加载。");
    public static string Unclassified => UiMessages.Get("NavBoardUnclassified", "未分类");
    /// <summary>
    /// Placeholder for missing values; its default "---" is one of the placeholders that
    /// LegacyBoardRiseTextPresenter.IsRiseUpText treats as a rise, not a fall.
    /// </summary>
    public static string EmptyText => UiMessages.Get("NavBoardEmptyText", "---");
    public static string MoneyType => UiMessages.Get("NavBoardMoneyType", "货币型");
    public static string CashManage => UiMessages.Get("NavBoardCashManage", "现金管理");
    public static string LocalFullHistory => UiMessages.Get("NavBoardLocalFullHistory", "本地完整历史");
    public static string PacketNoRecords => UiMessages.Get("NavBoardPacketNoRecords", "当前数据包暂无记录。");
    public static string CashType => UiMessages.Get("NavBoardCashType", "现金型");
    public static string Stock => UiMessages.Get("NavBoardStock", "股票");
    public static string Index => UiMessages.Get("NavBoardIndex", "指数");
    public static string Hybrid => UiMessages.Get("NavBoardHybrid", "混合");
    /// <summary>
    /// These are short category labels, separate from the longer type names such as MoneyType and
    /// IndexType.
    /// </summary>
    public static string BondShort => UiMessages.Get("NavBoardBondShort", "债");
    public static string MoneyShort => UiMessages.Get("NavBoardMoneyShort", "货币");
    public static string CashShort => UiMessages.Get("NavBoardCashShort", "现金");
    public static string AltShort => UiMessages.Get("NavBoardAltShort", "另类");
    public static string ContractOpenEnded => UiMessages.Get("NavBoardContractOpenEnded", "契约型开放式");
    public static string BrokerCollective => UiMessages.Get("NavBoardBrokerCollective", "集合理财");
    public static string MivarelLink => UiMessages.Get("NavBoardMivarelLink", "ETF联接");
    public static string IndexType => UiMessages.Get("NavBoardIndexType", "指数型");
    /// <summary>
    /// The count fills the template's {0}; for example, 12 gives "集合理财货币近18个月无披露，已展示本地盘全部 12
    /// 只（最晚披露日可能较早）。" with the shown template.
    /// </summary>
    public static string FormatCollectiveMoneySparse(int count) =>
        string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("NavBoardCollectiveMoneySparse", "集合理财货币近18个月无披露，已展示本地盘全部 {0} 只（最晚披露日可能较早）。"),
            count);
    /// <summary>
    /// The scaled text is inserted exactly as given, so any rounding or digit count must already be
    /// applied; for example, "1.2345" gives "复权 1.2345" with the shown template.
    /// </summary>
    public static string FormatAdjNav(string scaled) =>
        string.Format(
            System.Globalization.CultureInfo.CurrentCulture,
            UiMessages.Get("NavBoardAdjNav", "复权 {0}"),
            scaled);
}
