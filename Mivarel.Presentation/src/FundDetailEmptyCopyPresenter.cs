/*
 * Supplies the short loading, empty, failure and notice texts for the fund detail tabs, each read
 * through UiMessages.Get with a key and a Chinese text alongside. It also offers a loading-text
 * test. The dividend, split and several other empty texts reuse GenericNoData and so hold equal
 * values. FundDetailCorporateActionInsightPresenter relies on this when it compares returned
 * strings with them to tell empty states from real content.
 */
namespace Mivarel.Presentation;

using System.Globalization;

using Mivarel.Application.Ui;

/// <summary>基金详情各 Tab 加载中与空态短文案（平台无关）。</summary>
public static class FundDetailEmptyCopyPresenter
{
    public static string GenericNoData => UiMessages.Get("FdEmptyGenericNoData", "暂无数据");

    /// <summary>
    /// Each loading text here contains 正在加载 in its Chinese text, the phrase LooksLikeLoading
    /// searches for.
    /// </summary>
    public static string DividendLoading => UiMessages.Get("FdEmptyDividendLoading", "正在加载分红数据");

    /// <summary>
    /// These aliases read GenericNoData on every access, so changing its key or text changes every
    /// empty state that delegates to it.
    /// </summary>
    public static string DividendEmpty => GenericNoData;

    public static string DividendEmptyDetail => GenericNoData;

    public static string SplitLoading => UiMessages.Get("FdEmptySplitLoading", "正在加载拆分数据");

    public static string SplitEmpty => GenericNoData;

    public static string SplitEmptyDetail => GenericNoData;

    public static string ManagerLoading => UiMessages.Get("FdEmptyManagerLoading", "正在加载基金经理…");

    public static string ManagerEmpty => GenericNoData;

    public static string FeeLoading => UiMessages.Get("FdEmptyFeeLoading", "正在加载费率数据");

    public static string FeeEmpty => GenericNoData;

    public static string AssetAllocationEmpty => GenericNoData;

    public static string IndustryAllocationEmpty => GenericNoData;

    public static string HoldingsEmpty => GenericNoData;

    public static string InvestTargetEmpty => UiMessages.Get("FdEmptyInvestTargetEmpty", "暂无投资目标");

    public static string InvestRangeEmpty => UiMessages.Get("FdEmptyInvestRangeEmpty", "暂无投资范围");

    public static string RiskLevelMemoEmpty => UiMessages.Get("FdEmptyRiskLevelMemoEmpty", "暂无风险等级说明");

    public static string BiographyEmpty => UiMessages.Get("FdEmptyBiographyEmpty", "暂无简介");

    public static string TenureLabelEmpty => UiMessages.Get("FdEmptyTenureLabelEmpty", "任职：暂无");

    public static string BiographyLabelEmpty => UiMessages.Get("FdEmptyBiographyLabelEmpty", "简介：暂无");

    public static string ManagerDetailEmpty => UiMessages.Get("FdEmptyManagerDetailEmpty", "暂无经理信息");

    public static string SupplementMissingHint => UiMessages.Get("FdEmptySupplementMissingHint", "补充数据暂未返回，当前保留基础详情。");

    public static string PeerListEmptyNoCompany => UiMessages.Get("FdEmptyPeerListEmptyNoCompany", "暂无同公司基金（未能识别管理人）");

    /// <summary>
    /// Uses the current culture, unlike the corporate action formats. The company name is inserted
    /// as given, and a translated template must use no index above {0}.
    /// </summary>
    public static string PeerListEmptyWithCompany(string company) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("FdEmptyPeerListEmptyWithCompany", "暂无同公司基金（管理人：{0}）"),
            company);

    public static string RatingHoldingsEmpty => UiMessages.Get("FdEmptyRatingHoldingsEmpty", "暂无重仓透视报告");

    public static string EmptyRatingMessage => UiMessages.Get("FdEmptyEmptyRatingMessage", "暂无评级（成立未满一年或暂未纳入基金评级覆盖）");

    public static string RiskGapNotice => UiMessages.Get("FdEmptyRiskGapNotice", "风险指标尚未补齐，仅展示列表层星级与收益摘要。");

    public static string RatingSummaryEmpty => UiMessages.Get("FdEmptyRatingSummaryEmpty", "暂无评级摘要，下表仅展示已就绪字段。");

    public static string PartialScoreNotice => UiMessages.Get("FdEmptyPartialScoreNotice", "部分维度分数尚未补齐，星级仅供参考。");

    public static string TrackingErrorPending => UiMessages.Get("FdEmptyTrackingErrorPending", "被动型产品 · 跟踪误差暂未计算");

    public static string CompanyManagedProductsEmpty => UiMessages.Get("FdEmptyCompanyManagedProductsEmpty", "暂无在管产品");

    public static string CompanyManagersEmpty => UiMessages.Get("FdEmptyCompanyManagersEmpty", "暂无现任基金经理");

    public static string CompanyEventsEmpty => UiMessages.Get("FdEmptyCompanyEventsEmpty", "暂无大事件");

    public static string CompanyProfileEmpty => UiMessages.Get("FdEmptyCompanyProfileEmpty", "暂无基金公司扩展画像。");

    public static string HistoryNoData => UiMessages.Get("FdEmptyHistoryNoData", "暂无净值数据");

    public static string GuZhiNoData => UiMessages.Get("FdEmptyGuZhiNoData", "暂无估值数据");

    public static string GuZhiNoToday => UiMessages.Get("FdEmptyGuZhiNoToday", "今日暂无估值数据");

    public static string GuZhiNotValued => UiMessages.Get("FdEmptyGuZhiNotValued", "本产品暂不提供实时估值");

    public static string GuZhiHoldingNoRealtimeEmpty =>
        UiMessages.Get("FdEmptyGuZhiHoldingNoRealtime", "该产品暂无 A 股实时行情贡献（QDII/REITs/FOF/ETF联接）");

    public static string HistoryLoadFailed => UiMessages.Get("FdEmptyHistoryLoadFailed", "历史净值加载失败");

    public static string GuZhiLoadFailed => UiMessages.Get("FdEmptyGuZhiLoadFailed", "估值走势加载失败");

    public static string HistoryLoading => UiMessages.Get("FdEmptyHistoryLoading", "正在加载历史净值…");

    public static string GuZhiLoading => UiMessages.Get("FdEmptyGuZhiLoading", "正在加载估值走势…");

    public static string GuZhiAuthRequired => UiMessages.Get("FdEmptyGuZhiAuthRequired", "请先登录后查看估值走势");

    /// <summary>
    /// Null or blank text is not treated as loading here. The two phrases are matched as fixed
    /// substrings rather than through UiMessages, so a translated loading text is recognised only
    /// while it still contains one of them.
    /// </summary>
    public static bool LooksLikeLoading(string? text) =>
        !string.IsNullOrWhiteSpace(text) &&
        (text.Contains("加载中", StringComparison.Ordinal) ||
         text.Contains("正在加载", StringComparison.Ordinal));
}
