/*
 * Supplies the fund-company panel's column headers, automation names and detail subtitle. Each
 * text is looked up through UiMessages.Get by key, with the Chinese text given as the default.
 * Every property performs the lookup again on each access.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class FundCompanyPanelCopyPresenter
{
    public static string ColCompanyName =>
        UiMessages.Get("FundCompanyPanelColCompanyName", "公司名称");

    public static string ColAumYi =>
        UiMessages.Get("FundCompanyPanelColAumYi", "规模(亿)");

    public static string ColAumTier =>
        UiMessages.Get("FundCompanyPanelColAumTier", "规模档");

    public static string ColAumNa =>
        UiMessages.Get("FundCompanyPanelColAumNa", "规模");

    /// <summary>
    /// Kept as another name for the 亿-unit AUM header, so both return the same text.
    /// </summary>
    public static string ColAum => ColAumYi;

    public static string ColLiveProducts =>
        UiMessages.Get("FundCompanyPanelColLiveProducts", "存续产品");

    public static string ColExpiredProducts =>
        UiMessages.Get("FundCompanyPanelColExpiredProducts", "到期产品");

    public static string ColManagerCount =>
        UiMessages.Get("FundCompanyPanelColManagerCount", "经理数");

    public static string ColQualityStar =>
        UiMessages.Get("FundCompanyPanelColQualityStar", "质量星");

    public static string InAppTopic =>
        UiMessages.Get("FundCompanyPanelInAppTopic", "端内专题");

    public static string InAppTopicNoExternal =>
        UiMessages.Get("FundCompanyPanelInAppTopicNoExternal", "端内专题（不跳转外链）");

    public static string AutomationList =>
        UiMessages.Get("FundCompanyPanelAutomationList", "基金公司列表");

    public static string AutomationKeyword =>
        UiMessages.Get("FundCompanyPanelAutomationKeyword", "公司关键字");

    public static string AutomationSegment =>
        UiMessages.Get("FundCompanyPanelAutomationSegment", "当前公司分类");

    /// <summary>
    /// A uid of zero or less gives just the in-app topic. Otherwise the company loading subtitle
    /// and the no-external-link topic are joined by " · ".
    /// </summary>
    public static string FormatDetailSubtitle(int uid)
        => uid <= 0
            ? InAppTopic
            : $"{ChromeSurfacesCopyPresenter.FormatCompanyLoadingSubtitle(uid)} · {InAppTopicNoExternal}";
}
