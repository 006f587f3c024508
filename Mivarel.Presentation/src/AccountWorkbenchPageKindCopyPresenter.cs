/*
 * Supplies the localized text for the account workbench's asset and report pages: short and full
 * tab labels, page titles and subtitles. Each property calls UiMessages.Get with a message key and
 * a Chinese fallback on every read. AccountWorkbenchPageKindResolver compares incoming tab text
 * against these same properties, so editing a string here also changes which text selects a page.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>资产/报表页统一文案（标题、副标题与 tab）。</summary>
public static class AccountWorkbenchPageKindCopyPresenter
{
    // —— 标签页签 ——
    public static string TabTradeFlow => UiMessages.Get("AcctWbPageTabTradeFlow", "交易流水");
    /// <summary>
    /// The resolver accepts each short label as an alias for the full label above it. If two labels
    /// ever matched the same text, the check that runs first in the resolver would win.
    /// </summary>
    public static string TabTradeShort => UiMessages.Get("AcctWbPageTabTradeShort", "交易");
    public static string TabCashFlow => UiMessages.Get("AcctWbPageTabCashFlow", "资金流水");
    public static string TabCashShort => UiMessages.Get("AcctWbPageTabCashShort", "资金");
    public static string TabHistoryHoldings => UiMessages.Get("AcctWbPageTabHistoryHoldings", "历史持仓");
    public static string TabHistoryShort => UiMessages.Get("AcctWbPageTabHistoryShort", "历史");

    /// <summary>
    /// Report tabs come in short and full pairs, and the full forms double as the report page
    /// titles below.
    /// </summary>
    public static string TabPeriod => UiMessages.Get("AcctWbPageTabPeriod", "区间");
    public static string TabPeriodFull => UiMessages.Get("AcctWbPageTabPeriodFull", "区间统计");
    public static string TabCurve => UiMessages.Get("AcctWbPageTabCurve", "曲线");
    public static string TabCurveFull => UiMessages.Get("AcctWbPageTabCurveFull", "收益曲线");
    public static string TabDiagnosis => UiMessages.Get("AcctWbPageTabDiagnosis", "诊断");
    public static string TabDiagnosisFull => UiMessages.Get("AcctWbPageTabDiagnosisFull", "账户诊断");
    public static string TabRecommend => UiMessages.Get("AcctWbPageTabRecommend", "推荐");
    public static string TabRecommendFull => UiMessages.Get("AcctWbPageTabRecommendFull", "组合推荐");
    /// <summary>
    /// A third label that the resolver also maps to the recommendation page; it has no title of its
    /// own.
    /// </summary>
    public static string TabRecommendRisk => UiMessages.Get("AcctWbPageTabRecommendRisk", "风险推荐");

    // —— 资产类页标题（与标签页签一致）——
    public static string AssetsTitleTradeFlow => TabTradeFlow;
    public static string AssetsTitleCashFlow => TabCashFlow;
    public static string AssetsTitleHistory => TabHistoryHoldings;
    /// <summary>
    /// The holdings title has its own key because no tab text names it; the resolver falls back to
    /// the holdings page for any unmatched text.
    /// </summary>
    public static string AssetsTitleHoldings => UiMessages.Get("AcctWbPageAssetsTitleHoldings", "基金持仓");

    // —— 报表页标题（与标签页签一致）——
    public static string ReportTitlePeriod => TabPeriodFull;
    public static string ReportTitleCurve => TabCurveFull;
    public static string ReportTitleDiagnosis => TabDiagnosisFull;
    public static string ReportTitleRecommendation => TabRecommendFull;
    /// <summary>
    /// Valuation likewise has its own key, and it is the resolver's fallback report page.
    /// </summary>
    public static string ReportTitleValuation => UiMessages.Get("AcctWbPageReportTitleValuation", "持仓估值");

    // —— 副标题 ——
    public static string AssetsSubtitleHoldings => UiMessages.Get("AcctWbPageAssetsSubtitleHoldings", "持仓明细：投资类型/净值/涨幅/份额/市值/收益/累计投入。");
    public static string AssetsSubtitleHistory => UiMessages.Get("AcctWbPageAssetsSubtitleHistory", "按截至日回放持仓；可选隐藏已赎回基金。");
    public static string ReportSubtitleValuation => UiMessages.Get("AcctWbPageReportSubtitleValuation", "持仓×估值报表；估值日=净值日才显示实际列与偏差；默认估算涨幅降序。");
    public static string ReportSubtitleCurve => UiMessages.Get("AcctWbPageReportSubtitleCurve", "对齐老端 ACCOUNT_ZOUSHI_VIEW：工作日日频资产/收益走势。");
    public static string ReportSubtitleDiagnosis => UiMessages.Get("AcctWbPageReportSubtitleDiagnosis", "诊断结论 + 指标明细：结构、集中度、回撤、风险画像偏离。");
    public static string ReportSubtitleRecommendation => UiMessages.Get("AcctWbPageReportSubtitleRecommendation", "按保守/稳健/激进目标带对照当前持仓，给出调整建议（不自动下单）。");
}
