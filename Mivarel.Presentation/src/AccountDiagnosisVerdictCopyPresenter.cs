using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>账户诊断 Verdict 区面板文案（从 <see cref="UiMessages"/> 读取，GUI-only 提取，可测）。</summary>
public static class AccountDiagnosisVerdictCopyPresenter
{
    // --- 头条句 ---

    /// <summary>无诊断卡片时的头条句（键：<c>AccountDiagnosisVerdictEmptyHeadline</c>，备选：暂无可诊断数据，请先录入成交或刷新本机统计。）</summary>
    public static string EmptyHeadline
        => UiMessages.Get("AccountDiagnosisVerdictEmptyHeadline",
            "暂无可诊断数据，请先录入成交或刷新本机统计。");

    /// <summary>无 Alert/Warn 项时的头条句（键：<c>AccountDiagnosisVerdictAllClearHeadline</c>，备选：各项指标处于常见区间，暂无异常项。）</summary>
    public static string AllClearHeadline
        => UiMessages.Get("AccountDiagnosisVerdictAllClearHeadline",
            "各项指标处于常见区间，暂无异常项。");

    /// <summary>数据不足时的头条句（键：<c>AccountDiagnosisVerdictDataInsufficientHeadline</c>，备选：数据不足，暂不形成组合结论。）</summary>
    public static string DataInsufficientHeadline
        => UiMessages.Get("AccountDiagnosisVerdictDataInsufficientHeadline",
            "数据不足，暂不形成组合结论。");

    // --- Badge ---

    /// <summary>Ok 级别 Badge 标签（键：<c>AccountDiagnosisVerdictBadgeOk</c>，备选：正常）</summary>
    public static string BadgeOk => UiMessages.Get("AccountDiagnosisVerdictBadgeOk", "正常");

    /// <summary>Alert 级别 Badge 标签（键：<c>AccountDiagnosisVerdictBadgeAlert</c>，备选：严重）</summary>
    public static string BadgeAlert => UiMessages.Get("AccountDiagnosisVerdictBadgeAlert", "严重");

    /// <summary>Warn 级别 Badge 标签（键：<c>AccountDiagnosisVerdictBadgeWarn</c>，备选：关注）</summary>
    public static string BadgeWarn => UiMessages.Get("AccountDiagnosisVerdictBadgeWarn", "关注");

    // --- Section headers ---

    /// <summary>市场概览 Section 标题（无数据占位）（键：<c>AccountDiagnosisVerdictMarketHeaderEmpty</c>，备选：市场概览（未拉取））</summary>
    public static string MarketHeaderEmpty => UiMessages.Get("AccountDiagnosisVerdictMarketHeaderEmpty", "市场概览（未拉取）");

    /// <summary>组合推荐尚未生成（键：<c>AccountDiagnosisVerdictRecommendationHeaderPending</c>，备选：组合推荐（尚未生成））</summary>
    public static string RecommendationHeaderPending => UiMessages.Get("AccountDiagnosisVerdictRecommendationHeaderPending", "组合推荐（尚未生成）");

    /// <summary>组合推荐 Section 标题（无带数）（键：<c>AccountDiagnosisVerdictRecommendationHeaderPlain</c>，备选：组合推荐）</summary>
    public static string RecommendationHeaderPlain => UiMessages.Get("AccountDiagnosisVerdictRecommendationHeaderPlain", "组合推荐");

    /// <summary>无推荐时的展开补正文（键：<c>AccountDiagnosisVerdictRecommendationEmptyPrompt</c>，备选：请先在「账户 → 诊断」选择风险类型（保守 / 稳健 / 激进）；下方为稳健型预览。）</summary>
    public static string RecommendationEmptyPrompt
        => UiMessages.Get("AccountDiagnosisVerdictRecommendationEmptyPrompt",
            "请先在「账户 → 诊断」选择风险类型（保守 / 稳健 / 激进）；下方为稳健型预览。");

    // --- 头条句后缀 ---

    /// <summary>头条句后缀分隔符（多个 issue 片段用此字符串连接）（键：<c>AccountDiagnosisVerdictHeadlineIssueJoin</c>，备选：；）</summary>
    public static string HeadlineIssueJoin => UiMessages.Get("AccountDiagnosisVerdictHeadlineIssueJoin", "；");

    /// <summary>格式化"另有 N 项待处理"后缀。键 <c>AcctDiagVerdictFormatHeadlineRestSuffix</c>，备选 <c>{0}（另有 {1} 项待处理）</c>。</summary>
    public static string FormatHeadlineRestSuffix(string head, int rest)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("AcctDiagVerdictFormatHeadlineRestSuffix", "{0}（另有 {1} 项待处理）"), head, rest);

    /// <summary>格式化"共 N 条结论"计数文案。键 <c>AcctDiagVerdictFormatCountText</c>，备选 <c>共 {0} 条结论</c>。</summary>
    public static string FormatCountText(int count)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("AcctDiagVerdictFormatCountText", "共 {0} 条结论"), count);

    // --- 组 1 展开态 section header ---

    /// <summary>格式化"全部结论（N 条）" section 标题。键 <c>AcctDiagVerdictFormatConclusionSectionHeader</c>，备选 <c>全部结论（{0} 条）</c>。</summary>
    public static string FormatConclusionSectionHeader(int count)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("AcctDiagVerdictFormatConclusionSectionHeader", "全部结论（{0} 条）"), count);

    /// <summary>格式化"市场概览（N 段）" section 标题（sectionCount > 0）。键 <c>AcctDiagVerdictFormatMarketSectionHeader</c>，备选 <c>市场概览（{0} 段）</c>。</summary>
    public static string FormatMarketSectionHeader(int sectionCount)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("AcctDiagVerdictFormatMarketSectionHeader", "市场概览（{0} 段）"), sectionCount);

    /// <summary>格式化"组合推荐（X 目标带）" section 标题（X 为风险类型显示名）。键 <c>AcctDiagVerdictFormatRecommendationSectionHeader</c>，备选 <c>组合推荐（{0} 目标带）</c>。</summary>
    public static string FormatRecommendationSectionHeader(string riskDisplayName)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("AcctDiagVerdictFormatRecommendationSectionHeader", "组合推荐（{0} 目标带）"), riskDisplayName);

    // --- 组分组标签 ---

    /// <summary>组 1 ⚠ 组 Alert 分组标签（键：<c>AccountDiagnosisVerdictGroupAlert</c>，备选：严重）</summary>
    public static string GroupAlert => UiMessages.Get("AccountDiagnosisVerdictGroupAlert", "严重");

    /// <summary>组 1 ⚠ 组 Warn 分组标签（键：<c>AccountDiagnosisVerdictGroupWarn</c>，备选：关注）</summary>
    public static string GroupWarn => UiMessages.Get("AccountDiagnosisVerdictGroupWarn", "关注");

    /// <summary>组 1 ✓ 组标签（键：<c>AccountDiagnosisVerdictGroupOk</c>，备选：正常）</summary>
    public static string GroupOk => UiMessages.Get("AccountDiagnosisVerdictGroupOk", "正常");

    /// <summary>风险摘要行"修改"超链接（键：<c>AccountDiagnosisVerdictRiskEditAction</c>，备选：修改）。</summary>
    public static string RiskEditAction => UiMessages.Get("AccountDiagnosisVerdictRiskEditAction", "修改");

    /// <summary>风险摘要行"收起"超链接（键：<c>AccountDiagnosisVerdictRiskCollapseAction</c>，备选：收起）。</summary>
    public static string RiskCollapseAction => UiMessages.Get("AccountDiagnosisVerdictRiskCollapseAction", "收起");

    // --- 市场概览卡标题 ---

    /// <summary>市场概览卡 1 标题（键：<c>AccountDiagnosisVerdictMarketCardTitleTheme</c>，备选：市场环境）</summary>
    public static string MarketCardTitleTheme => UiMessages.Get("AccountDiagnosisVerdictMarketCardTitleTheme", "市场环境");

    /// <summary>市场概览卡 2 标题（键：<c>AccountDiagnosisVerdictMarketCardTitleHot</c>，备选：热点行业）</summary>
    public static string MarketCardTitleHot => UiMessages.Get("AccountDiagnosisVerdictMarketCardTitleHot", "热点行业");

    /// <summary>市场概览卡 3 标题（键：<c>AccountDiagnosisVerdictMarketCardTitlePolicy</c>，备选：政策新闻）</summary>
    public static string MarketCardTitlePolicy => UiMessages.Get("AccountDiagnosisVerdictMarketCardTitlePolicy", "政策新闻");

    /// <summary>市场概览卡空态正文（键：<c>AccountDiagnosisVerdictMarketCardEmptyBody</c>，备选：---）。</summary>
    public static string MarketCardEmptyBody => UiMessages.Get("AccountDiagnosisVerdictMarketCardEmptyBody", "---");

    /// <summary>市场概览卡空态提示（键：<c>AccountDiagnosisVerdictMarketCardHint</c>，备选：暂无内容时显示为 ---）</summary>
    public static string MarketCardHint => UiMessages.Get("AccountDiagnosisVerdictMarketCardHint", "暂无内容时显示为 ---");

    // --- 组 2 风险摘要行文案 ---

    /// <summary>格式化"风险：{0}"。键 <c>AcctDiagVerdictFormatRiskSummary</c>，备选 <c>风险：{0}</c>。</summary>
    public static string FormatRiskSummary(string riskLabel)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("AcctDiagVerdictFormatRiskSummary", "风险：{0}"), riskLabel);

    /// <summary>格式化"风险：{0} · {1}"（风险类型与流动性）。键 <c>AcctDiagVerdictFormatRiskSummaryWithLiquidity</c>，备选 <c>风险：{0} · {1}</c>。</summary>
    public static string FormatRiskSummaryWithLiquidity(string riskLabel, string liquidityLabel)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("AcctDiagVerdictFormatRiskSummaryWithLiquidity", "风险：{0} · {1}"), riskLabel, liquidityLabel);

    /// <summary>格式化未设置分支的风险摘要。键 <c>AcctDiagVerdictFormatRiskSummaryUnset</c>，备选 <c>风险：{0}</c>。</summary>
    public static string FormatRiskSummaryUnset(string riskLabel)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("AcctDiagVerdictFormatRiskSummaryUnset", "风险：{0}"), riskLabel);
}
