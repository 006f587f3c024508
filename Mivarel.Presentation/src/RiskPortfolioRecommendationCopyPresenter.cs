/*
 * Builds the display text for the risk recommendation area: fixed labels for risk types, model
 * roles, sample funds and actions, plus format methods that put numbers and names into message
 * templates. Every text comes from UiMessages.Get with a key prefixed "RiskRec" and a Chinese
 * default. Because each member is an expression-bodied property or method, the lookup runs again
 * on every access and nothing is cached. The format methods use CultureInfo.CurrentCulture, so
 * decimal separators follow the current culture. The three records at the end hold the target
 * bands for a risk type, one sample fund, and one model row.
 */
using System.Collections.Generic;
using System.Globalization;
using Mivarel.Application.Accounts;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>风险推荐区文案。</summary>
public static class RiskPortfolioRecommendationCopyPresenter
{
    /// <summary>
    /// Labels for the three risk types. RiskUnset is the label shown when no type has been chosen.
    /// </summary>
    public static string RiskConservative => UiMessages.Get("RiskRecRiskConservative", "保守型");
    public static string RiskSteady => UiMessages.Get("RiskRecRiskSteady", "稳健型");
    public static string RiskAggressive => UiMessages.Get("RiskRecRiskAggressive", "激进型");
    public static string RiskUnset => UiMessages.Get("RiskRecRiskUnset", "未设置");

    /// <summary>
    /// These band summaries are literal text and are not built from RiskPortfolioTarget, so
    /// changing a target's numbers does not change these sentences.
    /// </summary>
    public static string SummaryConservative => UiMessages.Get("RiskRecSummaryConservative", "权益 0–20%，固收与货币 80–100%；QDII/高波动尽量不持，有则倾向减仓。");
    public static string SummarySteady => UiMessages.Get("RiskRecSummarySteady", "权益 30–60%，固收与货币 40–70%；QDII 合计不超过 15%。");
    public static string SummaryAggressive => UiMessages.Get("RiskRecSummaryAggressive", "权益 60–100%，固收与货币 0–40%；QDII 合计不超过 40%。");

    /// <summary>
    /// Prompt shown before any recommendation is possible, because every target band depends on a
    /// chosen risk type.
    /// </summary>
    public static string NeedRiskType => UiMessages.Get("RiskRecNeedRiskType", "请先选择风险类型（保守型 / 稳健型 / 激进型）。");

    /// <summary>
    /// Role labels for model rows, mixed with Sample properties that each give the display name of
    /// one example fund for a role.
    /// </summary>
    public static string RoleMoneyBase => UiMessages.Get("RiskRecRoleMoneyBase", "货币底仓");
    public static string SampleTianhongYuebao => UiMessages.Get("RiskRecSampleTianhongYuebao", "天弘余额宝");
    public static string RoleRateBond => UiMessages.Get("RiskRecRoleRateBond", "利率债");
    public static string SampleGfCgb710 => UiMessages.Get("RiskRecSampleGfCgb710", "广发中债7-10年国开债指数A");
    public static string RoleCreditEnhance => UiMessages.Get("RiskRecRoleCreditEnhance", "信用债增强");
    public static string SampleEfundEnhanceBond => UiMessages.Get("RiskRecSampleEfundEnhanceBond", "易方达增强回报债券A");
    public static string RoleMoney => UiMessages.Get("RiskRecRoleMoney", "货币");
    public static string RoleFixedPlus => UiMessages.Get("RiskRecRoleFixedPlus", "固收+");
    public static string SampleEfundAnxinBond => UiMessages.Get("RiskRecSampleEfundAnxinBond", "易方达安心回报债券A");
    public static string RoleCashBuffer => UiMessages.Get("RiskRecRoleCashBuffer", "现金缓冲");
    public static string RoleBroadIndex => UiMessages.Get("RiskRecRoleBroadIndex", "宽基指数");
    public static string SampleHuataiHs300 => UiMessages.Get("RiskRecSampleHuataiHs300", "华泰柏瑞沪深300MIVAREL");
    public static string RoleBalancedEquity => UiMessages.Get("RiskRecRoleBalancedEquity", "均衡权益");
    public static string RoleRotateEquity => UiMessages.Get("RiskRecRoleRotateEquity", "轮动权益");
    /// <summary>
    /// The text already carries full-width parentheses, so a caller can append it to a row as it
    /// stands.
    /// </summary>
    public static string PoolInsufficient => UiMessages.Get("RiskRecPoolInsufficient", "（候选池不足）");

    /// <summary>
    /// Short action tags. ActionSetProfile pairs with NeedClientRisk as the action for a client
    /// without a risk type.
    /// </summary>
    public static string ActionSetProfile => UiMessages.Get("RiskRecActionSetProfile", "设置画像");
    public static string NeedClientRisk => UiMessages.Get("RiskRecNeedClientRisk", "请先为客户选择保守型 / 稳健型 / 激进型。");
    public static string ActionOpen => UiMessages.Get("RiskRecActionOpen", "建仓");
    public static string ActionAddRisk => UiMessages.Get("RiskRecActionAddRisk", "加仓风险资产");
    public static string ActionCutRisk => UiMessages.Get("RiskRecActionCutRisk", "降低风险资产");
    public static string ActionDataGap => UiMessages.Get("RiskRecActionDataGap", "先补数据");
    public static string ActionRebalance => UiMessages.Get("RiskRecActionRebalance", "维持再平衡");
    public static string ActionAddFixed => UiMessages.Get("RiskRecActionAddFixed", "补充固收/货币");
    public static string ActionCutFixed => UiMessages.Get("RiskRecActionCutFixed", "压缩固收/货币");
    public static string ActionQdiiCap => UiMessages.Get("RiskRecActionQdiiCap", "QDII 上限");
    public static string ActionSectorTilt => UiMessages.Get("RiskRecActionSectorTilt", "行业倾斜");

    /// <summary>
    /// Join separator for the three EMA list formatters. For example, {"半导体","银行"} becomes
    /// "半导体、银行".
    /// </summary>
    public static string SepIdeographicComma => UiMessages.Get("RiskRecSepIdeographicComma", "、");

    /// <summary>
    /// Market regime labels and further action and role tags used alongside trend, news and EMA
    /// signals.
    /// </summary>
    public static string RegimeDeepDrop => UiMessages.Get("RiskRecRegimeDeepDrop", "跌透");
    public static string RegimeDown => UiMessages.Get("RiskRecRegimeDown", "下跌");
    public static string ActionNewsCaution => UiMessages.Get("RiskRecActionNewsCaution", "舆情慎追");
    public static string ActionPolicyTheme => UiMessages.Get("RiskRecActionPolicyTheme", "政策主题");
    public static string ActionTrendDeRisk => UiMessages.Get("RiskRecActionTrendDeRisk", "趋势降风险");
    public static string RoleBalancedAlt => UiMessages.Get("RiskRecRoleBalancedAlt", "均衡·备选");
    public static string RoleRotateAlt => UiMessages.Get("RiskRecRoleRotateAlt", "轮动·备选");
    public static string RoleNewsTheme => UiMessages.Get("RiskRecRoleNewsTheme", "新闻主题");
    public static string RoleEmaBoardMivarel => UiMessages.Get("RiskRecRoleEmaBoardMivarel", "EMA行业ETF");

    /// <summary>
    /// The equity and fixed-plus-cash bounds use default decimal formatting, while the QDII cap
    /// uses "0.##". For example, a cap of 15.00 prints as "15" and 12.5 prints as "12.5".
    /// </summary>
    public static string FormatOpenPlan(string riskName, RiskPortfolioTarget target)
        => string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("RiskRecOpenPlan", "按{0}目标带配置：权益 {1}-{2}%，固收+货币 {3}-{4}%，QDII ≤ {5:0.##}%。"),
            riskName,
            target.EquityMinPct,
            target.EquityMaxPct,
            target.FixedCashMinPct,
            target.FixedCashMaxPct,
            target.QdiiCapPct);

    /// <summary>
    /// The exposure is shown with two fixed decimals and the bound with up to two. For example,
    /// 18.456 and 30 give "约 18.46%" and "下限 30%".
    /// </summary>
    public static string FormatEquityBelow(decimal equityPct, decimal minPct)
        => string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("RiskRecEquityBelow", "权益敞口约 {0:0.00}%，低于目标下限 {1:0.##}%；可参考推荐池逐步申购。"),
            equityPct,
            minPct);

    /// <summary>
    /// Mirrors FormatEquityBelow, but for exposure over the upper bound. The template suggests
    /// moving into money or short-bond funds.
    /// </summary>
    public static string FormatEquityAbove(decimal equityPct, decimal maxPct)
        => string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("RiskRecEquityAbove", "权益敞口约 {0:0.00}%，高于目标上限 {1:0.##}%；建议赎回或转换至货币/短债。"),
            equityPct,
            maxPct);

    /// <summary>
    /// Takes only the band and not the current exposure, so the message states the range without a
    /// figure.
    /// </summary>
    public static string FormatEquityInBand(decimal minPct, decimal maxPct)
        => string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("RiskRecEquityInBand", "风险资产落在目标带内（{0:0.##}%–{1:0.##}%），按季度再平衡即可。"),
            minPct,
            maxPct);

    /// <summary>
    /// Used when the equity estimate spans too wide a range to decide a direction. The text asks
    /// for fund classification before any add or cut advice.
    /// </summary>
    public static string FormatEquityRangeUnresolved(decimal minPct, decimal maxPct)
        => string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("RiskRecEquityRangeUnresolved", "权益区间过宽（{0:0.##}%–{1:0.##}%），暂不判断加减仓方向；建议先补充基金分类。"),
            minPct,
            maxPct);

    /// <summary>
    /// Reports classification coverage with up to two decimals and withholds equity advice, as
    /// FormatEquityRangeUnresolved does.
    /// </summary>
    public static string FormatCoverageLow(decimal coveragePct)
        => string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("RiskRecCoverageLow", "基金分类覆盖率约 {0:0.##}%，暂不判断权益加减仓；请刷新基金基础数据。"),
            coveragePct);

    /// <summary>
    /// Fixed-income-plus-money counterpart of FormatEquityBelow, using the same "0.00" and "0.##"
    /// formats.
    /// </summary>
    public static string FormatCashBelow(decimal cashPct, decimal minPct)
        => string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("RiskRecCashBelow", "固收+货币约 {0:0.00}%，低于建议下限 {1:0.##}%；可增加债券/货币配置。"),
            cashPct,
            minPct);

    /// <summary>
    /// Counterpart of FormatEquityAbove for the fixed-plus-cash share.
    /// </summary>
    public static string FormatCashAbove(decimal cashPct, decimal maxPct)
        => string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("RiskRecCashAbove", "固收+货币约 {0:0.00}%，高于建议上限 {1:0.##}%；可转配目标组合。"),
            cashPct,
            maxPct);

    /// <summary>
    /// Wording that tells the user to avoid QDII holdings. The cap is still printed with "0.##", so
    /// a zero cap shows as "帽 0%".
    /// </summary>
    public static string FormatQdiiAvoid(string riskName, decimal capPct)
        => string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("RiskRecQdiiAvoid", "{0}：QDII/高波动品种尽量不持（帽 {1:0.##}%），有则倾向减仓。"),
            riskName,
            capPct);

    /// <summary>
    /// Cap wording that says this side has no QDII classification statistics and defers to the
    /// server-side check.
    /// </summary>
    public static string FormatQdiiCap(string riskName, decimal capPct)
        => string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("RiskRecQdiiCap", "{0}：QDII 合计不超过 {1:0.##}%（本机暂无分类统计，以服务端健诊为准）。"),
            riskName,
            capPct);

    /// <summary>
    /// Joins the mapped board names with the ideographic comma. An empty sequence leaves the slot
    /// blank, and a null sequence makes string.Join throw ArgumentNullException.
    /// </summary>
    public static string FormatEmaMapped(IEnumerable<string> mapped, string riskName)
        => string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("RiskRecEmaMapped", "EMA 偏多行业：{0}（卫星参考，不占模型权重；仍受{1}仓位上限约束）"),
            string.Join(SepIdeographicComma, mapped),
            riskName);

    /// <summary>
    /// Standalone sentence for boards that have no exchange-traded passive fund mapped to them.
    /// </summary>
    public static string FormatEmaUnmappedNames(IEnumerable<string> names)
        => string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("RiskRecEmaUnmappedNames", "EMA 偏多行业：{0}（暂无场内被动标的映射，仅作观察）"),
            string.Join(SepIdeographicComma, names));

    /// <summary>
    /// The template starts with a full-width semicolon, so this text is meant to be appended to
    /// another sentence, such as FormatEmaMapped's output.
    /// </summary>
    public static string FormatEmaUnmappedSuffix(IEnumerable<string> boards)
        => string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("RiskRecEmaUnmappedSuffix", "；{0} 暂无场内被动标的映射，未纳入卫星"),
            string.Join(SepIdeographicComma, boards));

    /// <summary>
    /// Warns when hot news themes coincide with weak technicals. top is inserted as given.
    /// </summary>
    public static string FormatNewsWeakTech(string top)
        => string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("RiskRecNewsWeakTech", "新闻热度主题（{0}）与技术偏弱并存，稳健/保守慎追高位主题。"),
            top);

    /// <summary>
    /// days is an int and is formatted without a pattern. For example, 7 yields "近7日".
    /// </summary>
    public static string FormatNewsThemes(int days, string top)
        => string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("RiskRecNewsThemes", "近{0}日新闻主题：{1}；示例池已优先相关标的。"),
            days,
            top);

    /// <summary>
    /// Prints the equity cut with "0.##" followed by "pp". For example, 5.50 gives "下调 5.5pp". The
    /// value is printed as passed, so a negative number would appear with its sign.
    /// </summary>
    public static string FormatTrendDeRisk(string reason, decimal absDeltaPp)
        => string.Format(CultureInfo.CurrentCulture,
            UiMessages.Get("RiskRecTrendDeRisk", "{0}；模型权益下调 {1:0.##}pp（趋势开关已开启），差额转入现金/固收。"),
            reason,
            absDeltaPp);
}

/// <summary>某风险类型在风险推荐区上的目标带宽（%）。</summary>
public sealed record RiskPortfolioTarget(
    ClientRiskTolerance Risk,
    decimal EquityMinPct,
    decimal EquityMaxPct,
    decimal FixedCashMinPct,
    decimal FixedCashMaxPct,
    decimal QdiiCapPct,
    string Summary);

/// <summary>示例组合中的单只样本。</summary>
public sealed record RiskPortfolioSampleFund(string FundCode, string FundName, string Role);

/// <summary>页内模型行。</summary>
public sealed record RiskModelSleeve(string Role, decimal TargetPct, string? FundCode, string? FundName);
