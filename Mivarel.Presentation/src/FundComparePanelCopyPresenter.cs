/*
 * Supplies the compare panel's status and hint texts. Plain properties fetch through
 * UiMessages.Get on each read. Format methods fetch a template the same way and fill it with
 * string.Format under the current culture. The prefix-based methods concatenate pieces instead, so
 * their word order is fixed by the code rather than by a template.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class FundComparePanelCopyPresenter
{
    public static string OpenWorkspaceHint => UiMessages.Get("FcPanelOpenWorkspaceHint", "基金比较：搜索后加入，至少 2 只后点「开始比较」");

    public static string EmptyHint => UiMessages.Get("FcPanelEmptyHint", "请添加 2～6 只基金后点击「开始比较」");
    public static string EmptyHintBeforeStart => UiMessages.Get("FcPanelEmptyHintBeforeStart", "请至少添加 2 只基金后点击「开始比较」");
    public static string NeedAtLeastTwo => UiMessages.Get("FcPanelNeedAtLeastTwo", "请至少添加 2 只基金");
    public static string NeedAtLeastTwoBeforeCompare => UiMessages.Get("FcPanelNeedAtLeastTwoBeforeCompare", "请至少添加 2 只基金后再比较");
    public static string NeedInputAndAdd => UiMessages.Get("FcPanelNeedInputAndAdd", "请先输入基金代码并点击「加入」");
    public static string MaxSixFunds => UiMessages.Get("FcPanelMaxSixFunds", "最多比较 6 只基金");
    public static string ClearedList => UiMessages.Get("FcPanelClearedList", "已清空比较列表");
    public static string CompareApiFailedPrefix => UiMessages.Get("FcPanelCompareApiFailedPrefix", "比较接口失败：");
    public static string Retry => UiMessages.Get("FcPanelRetry", "重试");
    public static string SelectedPrefix => UiMessages.Get("FcPanelSelectedPrefix", "已选 ");
    public static string SelectedSuffix => UiMessages.Get("FcPanelSelectedSuffix", " 只，点击「开始比较」");

    public static string DeferredRating => UiMessages.Get("FcPanelDeferredRating", "评价区将在滚入可视范围后加载");
    public static string DeferredHolds => UiMessages.Get("FcPanelDeferredHolds", "持仓区将在滚入可视范围后加载");
    public static string DeferredMarket => UiMessages.Get("FcPanelDeferredMarket", "行情区将在滚入可视范围后加载");
    public static string DeferredProfile => UiMessages.Get("FcPanelDeferredProfile", "资料区将在滚入可视范围后加载");
    public static string DeferredVerdict => UiMessages.Get("FcPanelDeferredVerdict", "结论区将在滚入可视范围后加载");

    public static string Lead1Y => UiMessages.Get("FcPanelLead1Y", "近1年领先");
    public static string Return1Y => UiMessages.Get("FcPanelReturn1Y", "近1年涨幅");
    public static string HeavyIntersectionLead => UiMessages.Get("FcPanelHeavyIntersectionLead", "重仓交集：");
    public static string HeavyIntersectionNone => UiMessages.Get("FcPanelHeavyIntersectionNone", "无");
    public static string IndustryTopCompare => UiMessages.Get("FcPanelIndustryTopCompare", "行业 Top 对照");
    public static string TodayIndustryMoves => UiMessages.Get("FcPanelTodayIndustryMoves", "今日行业涨跌");
    public static string TodayIndustryUnavailable => UiMessages.Get("FcPanelTodayIndustryUnavailable", "今天行业涨跌暂时看不了，不影响上面的基金对比");
    public static string NoVerdict => UiMessages.Get("FcPanelNoVerdict", "暂无结论");

    /// <summary>
    /// The template takes {0} as shown and {1} as total; for example, (3, 10) with the inline text
    /// yields "总览矩阵已显示 3/10 行，其余分批加载…". A replacement template using an index above {1} would make
    /// string.Format throw FormatException.
    /// </summary>
    public static string FormatMatrixPartial(int shown, int total)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("FcPanelMatrixPartial", "总览矩阵已显示 {0}/{1} 行，其余分批加载…"), shown, total);

    public static string FormatMatrixAll(int total)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("FcPanelMatrixAll", "总览矩阵已显示全部 {0} 行"), total);

    /// <summary>
    /// All three arguments are already strings, so the culture has no effect on them here and
    /// number formatting is left to the caller.
    /// </summary>
    public static string FormatCardMeta(string siteStar, string managerStar, string stockPct)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("FcPanelCardMeta", "站内星 {0}  经理星 {1}  股票仓 {2}"), siteStar, managerStar, stockPct);

    public static string FormatIndustryLinkLine(string fundName, string industry, string sectorPct)
        => string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("FcPanelIndustryLinkLine", "{0}「{1}」对应行业今天 {2}"),
            fundName,
            industry,
            sectorPct);

    /// <summary>
    /// The template wraps {0} in full-width parentheses; for example, weight "12%" gives "（持仓约
    /// 12%）".
    /// </summary>
    public static string FormatIndustryWeightSuffix(string weightPct)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("FcPanelIndustryWeightSuffix", "（持仓约 {0}）"), weightPct);

    public static string FormatInvalidCode(string code)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("FcPanelInvalidCode", "无效基金代码：{0}"), code);

    public static string FormatAlreadyInList(string code)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("FcPanelAlreadyInList", "{0} 已在比较列表"), code);

    /// <summary>
    /// The inline template fixes the denominator at 6, matching MaxSixFunds; count fills {2}, so 3
    /// reads as (3/6).
    /// </summary>
    public static string FormatAdded(string code, string name, int count)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("FcPanelAdded", "已加入 {0} · {1}（{2}/6）"), code, name, count);

    /// <summary>
    /// This is plain concatenation: the prefix always comes first whatever the active language, and
    /// a null message adds nothing.
    /// </summary>
    public static string FormatCompareApiFailed(string message)
        => CompareApiFailedPrefix + message;

    /// <summary>
    /// count is concatenated through its ToString, so 3 with the inline texts gives "已选 3
    /// 只，点击「开始比较」".
    /// </summary>
    public static string FormatSelectedCount(int count)
        => SelectedPrefix + count + SelectedSuffix;

    /// <summary>
    /// Only prepends HeavyIntersectionLead to the given text; an empty argument leaves the lead on
    /// its own.
    /// </summary>
    public static string FormatHeavyIntersection(string joinedOrNone)
        => HeavyIntersectionLead + joinedOrNone;
}
