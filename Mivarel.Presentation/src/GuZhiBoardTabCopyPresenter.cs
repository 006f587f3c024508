/*
 * Provides the tab titles, tooltips and category names for the board page as localized strings.
 * Each one is looked up through UiMessages.Get with a Chinese fallback text.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 固值板块页签文案。
/// </summary>
public static class GuZhiBoardTabCopyPresenter
{
    /// <summary>
    /// Every key is "GuZhiTab" followed by the property name, as here; new entries follow the same
    /// pattern so that keys stay predictable.
    /// </summary>
    public static string TipPassiveWithOffshore =>
        UiMessages.Get("GuZhiTabTipPassiveWithOffshore", "含境内指数 MIVAREL 与全部外盘对照基金；右侧可按商品/港美欧细分");

    /// <summary>
    /// These are getters, so the lookup runs again on each read instead of being captured once.
    /// </summary>
    public static string TipCommodity =>
        UiMessages.Get("GuZhiTabTipCommodity", "黄金/白银/原油/铜等 P0 商品相对 EMA");

    public static string TipOtherOffshore =>
        UiMessages.Get("GuZhiTabTipOtherOffshore", "日经/欧股等 P1 其它外盘宽基相对 EMA");

    public static string TipUs =>
        UiMessages.Get("GuZhiTabTipUs", "纳指/标普等 P1 美股宽基相对 EMA");

    public static string TipHk =>
        UiMessages.Get("GuZhiTabTipHk", "恒生/港股通等 P1 宽基相对 EMA");

    /// <summary>固收增强型页签。</summary>
    public static string TabBondEnhanced =>
        UiMessages.Get("GuZhiTabTabBondEnhanced", "固收增强型");

    /// <summary>固收被动型页签。</summary>
    public static string TabBondPassive =>
        UiMessages.Get("GuZhiTabTabBondPassive", "固收被动型");

    /// <summary>基金篮子型页签。</summary>
    public static string TabFundBasket =>
        UiMessages.Get("GuZhiTabTabFundBasket", "基金篮子型");

    /// <summary>权益主动型页签。</summary>
    public static string TabEquityActive =>
        UiMessages.Get("GuZhiTabTabEquityActive", "权益主动型");

    /// <summary>权益被动型页签。</summary>
    public static string TabEquityPassive =>
        UiMessages.Get("GuZhiTabTabEquityPassive", "权益被动型");

    /// <summary>其它外盘页签。</summary>
    public static string TabOtherOffshore =>
        UiMessages.Get("GuZhiTabTabOtherOffshore", "其它外盘");

    /// <summary>商品期货。</summary>
    public static string NameCommodityFutures =>
        UiMessages.Get("GuZhiTabNameCommodityFutures", "商品期货");

    /// <summary>
    /// Title of the offshore comparison theme group, distinct from the tab titles around it.
    /// </summary>
    public static string ThemeGroupTitle =>
        UiMessages.Get("GuZhiTabThemeGroupTitle", "外盘对照");

    public static string NameEnergyChem =>
        UiMessages.Get("GuZhiTabNameEnergyChem", "能源化工");

    public static string NameFeedSoymeal =>
        UiMessages.Get("GuZhiTabNameFeedSoymeal", "饲料豆粕");

    /// <summary>
    /// The tab that shows all rows; TabCommodity below is the commodity tab.
    /// </summary>
    public static string TabAll =>
        UiMessages.Get("GuZhiTabTabAll", "全部");

    public static string TabCommodity =>
        UiMessages.Get("GuZhiTabTabCommodity", "商品");

    /// <summary>
    /// The Name properties label categories inside a tab rather than the tabs themselves.
    /// </summary>
    public static string NameNonferrous =>
        UiMessages.Get("GuZhiTabNameNonferrous", "有色");

    public static string NameFutures =>
        UiMessages.Get("GuZhiTabNameFutures", "期货");

    /// <summary>港股页签。</summary>
    public static string TabHk =>
        UiMessages.Get("GuZhiTabTabHk", "港股");

    /// <summary>美股页签。</summary>
    public static string TabUs =>
        UiMessages.Get("GuZhiTabTabUs", "美股");

    /// <summary>
    /// Soymeal alone, separate from the combined feed/soymeal name above.
    /// </summary>
    public static string NameSoymeal =>
        UiMessages.Get("GuZhiTabNameSoymeal", "豆粕");

    /// <summary>
    /// Like every other entry, a missing key falls back to the literal given here.
    /// </summary>
    public static string NameCopper =>
        UiMessages.Get("GuZhiTabNameCopper", "铜");
}
