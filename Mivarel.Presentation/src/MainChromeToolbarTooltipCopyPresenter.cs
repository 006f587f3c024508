/*
 * Supplies toolbar tooltip texts and button labels, each looked up through UiMessages.Get by key,
 * with a Chinese default as the fallback. Every property calls Get on each access, so nothing is
 * cached here. The label properties are what MainChromeToolbarTooltipPresenter compares a button's
 * text against to choose a tooltip, so each label must stay paired with its tooltip when keys
 * change.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class MainChromeToolbarTooltipCopyPresenter
{
    /// <summary>
    /// Tooltip defaults put the shortcut in parentheses and use \n for a second line. Keep those
    /// shortcuts in step with MainChromeToolbarShortcutPresenter.
    /// </summary>
    public static string CompareTooltip =>
        UiMessages.Get("ToolbarTipCompare", "基金比较（Ctrl+B）\n添加 2～6 只基金，对比净值与持仓");

    public static string ListedTooltip =>
        UiMessages.Get("ToolbarTipListed", "场内基金（MIVAREL / LOF / REITs 可交易份额）");

    public static string AnnouncementTooltip =>
        UiMessages.Get("ToolbarTipAnnouncement", "基金公告（jjb）\n列表与详情 overlay");

    public static string QuarterlyTooltip =>
        UiMessages.Get("ToolbarTipQuarterly", "季报分析（资产配置 / 行业配置 / 交叉持股）");

    public static string ResearchTooltip =>
        UiMessages.Get("ToolbarTipResearch", "易天富基金研究中心\n策略报告与新基点评");

    public static string NavTooltip =>
        UiMessages.Get("ToolbarTipNav", "最新净值看板（F3 / Ctrl+1）");

    /// <summary>
    /// The tooltip resolver returns this text for two labels, LabelHoldings and LabelHoldingsStock.
    /// </summary>
    public static string PrivateHoldingsTooltip =>
        UiMessages.Get("ToolbarTipPrivateHoldings", "私募重仓（十大流通股东 × 私募名录）");

    public static string PortfolioTooltip =>
        UiMessages.Get("ToolbarTipPortfolio", "组合推荐（三档模型组合 + 回测披露）");

    public static string AccountTooltip =>
        UiMessages.Get("ToolbarTipAccount", "我的账户（F12 / Ctrl+3）");

    public static string SmartPickTooltip =>
        UiMessages.Get("ToolbarTipSmartPick", "智能选基（标签 + 评级筛选）");

    public static string ValuationTooltip =>
        UiMessages.Get("ToolbarTipValuation", "实时估值排行（Ctrl+4）");

    public static string IndexTooltip =>
        UiMessages.Get("ToolbarTipIndex", "指数行情（Ctrl+2）");

    public static string SipCalcTooltip =>
        UiMessages.Get("ToolbarTipSipCalc", "定投比较计算器");

    public static string SettingsTooltip =>
        UiMessages.Get("ToolbarTipSettings", "设置与外观");

    public static string CompanyTooltip =>
        UiMessages.Get("ToolbarTipCompany", "基金公司分析");

    public static string ManagerTooltip =>
        UiMessages.Get("ToolbarTipManager", "基金经理分析");

    public static string RatingTooltip =>
        UiMessages.Get("ToolbarTipRating", "基金评级排行");

    /// <summary>
    /// A label must equal the button text exactly after trimming, because ResolveTooltip matches
    /// with ordinal string equality.
    /// </summary>
    public static string LabelHoldingsStock => UiMessages.Get("ToolbarLabelHoldingsStock", "重仓股");
    public static string LabelValuation => UiMessages.Get("ToolbarLabelValuation", "估值");
    public static string LabelCompany => UiMessages.Get("ToolbarLabelCompany", "公司");
    public static string LabelAnnouncement => UiMessages.Get("ToolbarLabelAnnouncement", "公告");
    public static string LabelNav => UiMessages.Get("ToolbarLabelNav", "净值");
    public static string LabelListed => UiMessages.Get("ToolbarLabelListed", "场内");
    public static string LabelQuarterly => UiMessages.Get("ToolbarLabelQuarterly", "季报");
    public static string LabelSip => UiMessages.Get("ToolbarLabelSip", "定投");
    public static string LabelIndex => UiMessages.Get("ToolbarLabelIndex", "指数");
    public static string LabelSmartPick => UiMessages.Get("ToolbarLabelSmartPick", "智选");
    public static string LabelCompare => UiMessages.Get("ToolbarLabelCompare", "比较");
    public static string LabelResearch => UiMessages.Get("ToolbarLabelResearch", "研报");
    public static string LabelPortfolio => UiMessages.Get("ToolbarLabelPortfolio", "组合");
    public static string LabelManager => UiMessages.Get("ToolbarLabelManager", "经理");
    public static string LabelSettings => UiMessages.Get("ToolbarLabelSettings", "设置");
    public static string LabelRating => UiMessages.Get("ToolbarLabelRating", "评级");
    /// <summary>
    /// FormatShortcutHint compares against fixed texts equal to these defaults, not against these
    /// properties.
    /// </summary>
    public static string LabelAccount => UiMessages.Get("ToolbarLabelAccount", "账户");
    public static string LabelHoldings => UiMessages.Get("ToolbarLabelHoldings", "重仓");
}
