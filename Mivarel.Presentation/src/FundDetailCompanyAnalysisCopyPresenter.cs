/*
 * Supplies labels and formatted lines for the company analysis card. Each property calls
 * UiMessages.Get with a key and a Chinese default on every read. Each Format method fetches a
 * composite format template the same way and fills it with string.Format under
 * CultureInfo.CurrentCulture, so numbers follow the current culture. List arguments are joined
 * with "、" before formatting. Keys and defaults must keep their placeholder indices, or
 * string.Format throws.
 */
namespace Mivarel.Presentation;

using System.Globalization;
using Mivarel.Application.Ui;

/// <summary>Company analysis card labels (display copy).</summary>
public static class FundDetailCompanyAnalysisCopyPresenter
{
    public static string EmptyText => UiMessages.Get("CoAnalysisEmptyText", "---");

    public static string Events => UiMessages.Get("CoAnalysisEvents", "大事件");

    public static string FundCompany => UiMessages.Get("CoAnalysisFundCompany", "基金公司");

    public static string ManagedProducts => UiMessages.Get("CoAnalysisManagedProducts", "在管产品");

    public static string CurrentManagers => UiMessages.Get("CoAnalysisCurrentManagers", "现任基金经理");

    public static string GradeExcellent => UiMessages.Get("CoAnalysisGradeExcellent", "优秀");

    public static string GradeGood => UiMessages.Get("CoAnalysisGradeGood", "良好");

    public static string GradeMedium => UiMessages.Get("CoAnalysisGradeMedium", "中等");

    public static string GradeImprove => UiMessages.Get("CoAnalysisGradeImprove", "待提升");

    public static string LineBalance => UiMessages.Get("CoAnalysisLineBalance", "产品线均衡");

    public static string Balanced => UiMessages.Get("CoAnalysisBalanced", "均衡");

    public static string TeamStability => UiMessages.Get("CoAnalysisTeamStability", "团队稳定性");

    public static string Stable => UiMessages.Get("CoAnalysisStable", "稳定");

    public static string Product => UiMessages.Get("CoAnalysisProduct", "产品");

    public static string ProductLineQuality => UiMessages.Get("CoAnalysisProductLineQuality", "产品线质量与广度");

    public static string Manager => UiMessages.Get("CoAnalysisManager", "经理");

    public static string ManagerTeamStars => UiMessages.Get("CoAnalysisManagerTeamStars", "经理团队星级与稳定性");

    public static string Coverage => UiMessages.Get("CoAnalysisCoverage", "覆盖");

    public static string BusinessCoverage => UiMessages.Get("CoAnalysisBusinessCoverage", "业务覆盖完整度");

    public static string TypeBalance => UiMessages.Get("CoAnalysisTypeBalance", "各类型产品均衡度");

    public static string KeyStaffRetain => UiMessages.Get("CoAnalysisKeyStaffRetain", "核心人员留存");

    public static string RiskControl => UiMessages.Get("CoAnalysisRiskControl", "风控");

    public static string ComplianceRisk => UiMessages.Get("CoAnalysisComplianceRisk", "合规与风控能力");

    public static string CompositeDimScore => UiMessages.Get("CoAnalysisCompositeDimScore", "综合维度得分");

    public static string Aum => UiMessages.Get("CoAnalysisAum", "管理规模");

    public static string CompositeScore => UiMessages.Get("CoAnalysisCompositeScore", "综合得分");

    public static string StaffCount => UiMessages.Get("CoAnalysisStaffCount", "员工总数");

    public static string Other => UiMessages.Get("CoAnalysisOther", "其它");

    public static string Negative => UiMessages.Get("CoAnalysisNegative", "负面");

    public static string Positive => UiMessages.Get("CoAnalysisPositive", "正面");

    public static string Neutral => UiMessages.Get("CoAnalysisNeutral", "中性");

    public static string Strongest => UiMessages.Get("CoAnalysisStrongest", "最强");

    /// <summary>
    /// Shares its default text with the prefix in the FormatWeaknesses template.
    /// </summary>
    public static string WeakBadge => UiMessages.Get("CoAnalysisWeakBadge", "待加强");

    /// <summary>
    /// Inserts the code unchanged. For example, "000001" becomes "000001（当前）" with full-width
    /// parentheses.
    /// </summary>
    public static string FormatCurrentFund(string fundCode)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("CoAnalysisCurrentFund", "{0}（当前）"), fundCode);

    /// <summary>
    /// The int is formatted under the current culture. For example, 12 becomes "在管产品（12）".
    /// FormatManagersCount and FormatEventsCount follow the same pattern.
    /// </summary>
    public static string FormatManagedProductsCount(int fundsCount)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("CoAnalysisManagedProductsCount", "在管产品（{0}）"), fundsCount);

    public static string FormatManagersCount(int managersCount)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("CoAnalysisManagersCount", "现任基金经理（{0}）"), managersCount);

    public static string FormatEventsCount(int eventsCount)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("CoAnalysisEventsCount", "大事件（{0}）"), eventsCount);

    /// <summary>
    /// An empty sequence still yields the prefix and its trailing space, "优势 ". The input ["产品",
    /// "风控"] gives "优势 产品、风控".
    /// </summary>
    public static string FormatStrengths(IEnumerable<string> strengths)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("CoAnalysisStrengths", "优势 {0}"), string.Join("、", strengths));

    /// <summary>
    /// Joins like FormatStrengths. ["覆盖"] gives "待加强 覆盖".
    /// </summary>
    public static string FormatWeaknesses(IEnumerable<string> weaknesses)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("CoAnalysisWeaknesses", "待加强 {0}"), string.Join("、", weaknesses));

    /// <summary>
    /// The date string is inserted as given, with no parsing or reformatting here. The same holds
    /// for FormatAsOf.
    /// </summary>
    public static string FormatEstablish(string date)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("CoAnalysisEstablish", "成立 {0}"), date);

    public static string FormatAsOf(string date)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("CoAnalysisAsOf", "画像日 {0}"), date);

    /// <summary>
    /// The int overload and the string overload share a default but use separate keys,
    /// CoAnalysisCountOnly and CoAnalysisCountOnlyText.
    /// </summary>
    public static string FormatCountOnly(int count)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("CoAnalysisCountOnly", "{0} 只"), count);

    public static string FormatCountOnly(string countText)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("CoAnalysisCountOnlyText", "{0} 只"), countText);

    /// <summary>
    /// Joins two labels with a middle dot. For example, "其它" and "负面" give "其它·负面".
    /// </summary>
    public static string FormatTypePolarity(string typeLabel, string polarityLabel)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("CoAnalysisTypePolarity", "{0}·{1}"), typeLabel, polarityLabel);

    /// <summary>
    /// The "0.##" format keeps at most two decimals and drops trailing zeros: 3.456 gives "3.46 亿"
    /// and 2.0 gives "2 亿". The decimal separator comes from the current culture.
    /// </summary>
    public static string FormatAumYi(double yi)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("CoAnalysisAumYi", "{0:0.##} 亿"), yi);

    /// <summary>
    /// Appends the tier in full-width parentheses. For example, "3.46 亿" and "中等" give "3.46
    /// 亿（中等）".
    /// </summary>
    public static string FormatAumTier(string aumText, string tier)
        => string.Format(CultureInfo.CurrentCulture, UiMessages.Get("CoAnalysisAumTier", "{0}（{1}）"), aumText, tier);
}
