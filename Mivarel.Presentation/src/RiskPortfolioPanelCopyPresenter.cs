/*
 * Turns panel values into display strings. Each template is fetched through UiMessages.Get by key,
 * alongside inline Chinese text, and formatted with invariant culture so decimals always print
 * with "." whatever the machine locale. The backtest formatters take the same fields as the
 * backtest snapshot records: period, trading days, returns, drawdowns, Sharpe and beta. The
 * footnote builders prefix a lead onto items the caller has already joined with the matching
 * separator.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>组合推荐面板 UI 文案格式化（无 Avalonia/WinForms 依赖）。</summary>
public static class RiskPortfolioPanelCopyPresenter
{
    /// <summary>加载中提示"正在读取风险档与市场结构结论…"。</summary>
    public static string StatusLoadingRisk => UiMessages.Get("RiskPortfolioPanelStatusLoadingRisk", "正在读取风险档与市场结构结论…");

    /// <summary>刷新中提示"正在刷新…"。</summary>
    public static string StatusRefreshing => UiMessages.Get("RiskPortfolioPanelStatusRefreshing", "正在刷新…");

    // ---- 卫星/备选 Footnote 的固定前缀 ----
    public static string SatelliteLead => UiMessages.Get("RiskPortfolioPanelSatelliteLead", "卫星参考：");
    /// <summary>
    /// Like every property here, it is evaluated through UiMessages.Get on each access.
    /// </summary>
    public static string AlternateLead => UiMessages.Get("RiskPortfolioPanelAlternateLead", "备选：");
    /// <summary>
    /// Callers join satellite items with this full-width semicolon before passing them to
    /// FormatSatelliteFootnote.
    /// </summary>
    public static string SatelliteJoin => UiMessages.Get("RiskPortfolioPanelSatelliteJoin", "；");
    /// <summary>
    /// Alternate items use the enumeration comma instead, then go to FormatAlternateFootnote.
    /// </summary>
    public static string AlternateJoin => UiMessages.Get("RiskPortfolioPanelAlternateJoin", "、");

    /// <summary>
    /// Starts with a comma because it fills slot {3} of the FormatBacktestHeader template right
    /// after 未计费率. Pass an empty string for the base variant.
    /// </summary>
    public static string VariantDeRiskNote => UiMessages.Get("RiskPortfolioPanelVariantDeRiskNote", "，已按趋势降档后的权重");

    /// <summary>
    /// A fixed sentence with no placeholders, shown as-is.
    /// </summary>
    public static string DisclaimerPastPerformance => UiMessages.Get("RiskPortfolioPanelDisclaimerPastPerformance", "过往表现不代表未来，示意组合仅供参考。");

    /// <summary>标题"组合推荐 · {风险档}"。</summary>
    public static string FormatTitle(string riskDisplayName) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("RiskPortfolioFormatTitle", "组合推荐 · {0}"), riskDisplayName);

    /// <summary>目标中枢文案。</summary>
    public static string FormatTargetBand(
        string summary,
        decimal equityMinPct,
        decimal equityMaxPct,
        decimal fixedCashMinPct,
        decimal fixedCashMaxPct,
        decimal qdiiCapPct)
    {
        // The inputs are already percentages. "0.##" drops trailing zeros, so 30m prints "30" and
        // 32.5m prints "32.5".
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("RiskPortfolioFormatTargetBand", "{0}；目标 权益 {1:0.##}–{2:0.##}% / 固收+货币 {3:0.##}–{4:0.##}% / QDII ≤ {5:0.##}%"),
            summary, equityMinPct, equityMaxPct, fixedCashMinPct, fixedCashMaxPct, qdiiCapPct);
    }

    /// <summary>组合估算 metric 后缀。</summary>
    public static string FormatMetricsSuffix(decimal coveredWeightPct, decimal pct3y, decimal cagr3y, decimal maxDd3y)
    {
        // coveredWeightPct is already a percent, while pct3y, cagr3y and maxDd3y are fractions
        // scaled by 100 here. For example, cagr3y 0.1234 becomes 12.34, shown as "12.3" with one
        // decimal.
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("RiskPortfolioFormatMetricsSuffix", "；组合估算（覆盖 {0:0.##}% 权重）3年同类分位 {1:0.#}% / 年化 {2:0.#}% / 最大回撤 {3:0.#}%"),
            coveredWeightPct, pct3y * 100m, cagr3y * 100m, maxDd3y * 100m);
    }

    /// <summary>代表基金一条 FundRole。</summary>
    public static string FormatFundRoleItem(string fundCode, string fundName, string role) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("RiskPortfolioFormatFundRoleItem", "{0} {1}（{2}）"), fundCode, fundName, role);

    /// <summary>卫星参考/备选 Footnote 拼接行。</summary>
    public static string FormatSatelliteFootnote(string itemsJoined) =>
        SatelliteLead + itemsJoined;

    /// <summary>
    /// Plain concatenation, so an empty itemsJoined yields only the lead text.
    /// </summary>
    public static string FormatAlternateFootnote(string itemsJoined) =>
        AlternateLead + itemsJoined;

    /// <summary>样本外一句话。</summary>
    public static string FormatOosClause(
        string oosStart,
        string oosEnd,
        decimal oosReturnPct,
        decimal benchOosReturnPct)
    {
        // The period strings pass through unchanged. 1.10m renders "1.1" and -18.07m keeps its
        // sign as "-18.07".
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("RiskPortfolioFormatOosClause", "样本外 {0}~{1} 组合 {2:0.##}% vs 沪深300 {3:0.##}%"),
            oosStart, oosEnd, oosReturnPct, benchOosReturnPct);
    }

    /// <summary>样本外跌幅为基准倍数后缀。</summary>
    public static string FormatOosBetaSuffix(decimal oosBeta) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("RiskPortfolioFormatOosBetaSuffix", "（跌幅为基准的 {0:0.00} 倍）"), oosBeta);

    /// <summary>基金组合回测区段抬头（状态行）。</summary>
    public static string FormatBacktestHeader(string periodStart, string periodEnd, int tradingDays, string variantNote)
    {
        // tradingDays is printed as a whole number, and variantNote lands inside the parentheses
        // after the no-fee remark.
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("RiskPortfolioFormatBacktestHeader", "回测 {0}~{1}（{2} 个交易日，季度再平衡，未计费率{3}）："),
            periodStart, periodEnd, tradingDays, variantNote);
    }

    /// <summary>组合三项指标句。</summary>
    public static string FormatBacktestPortfolioStats(decimal cagrPct, decimal volPct, decimal maxDrawdownPct, decimal sharpe)
    {
        // Drawdowns arrive negative and keep their minus sign, so -15.39m prints "-15.39%". A
        // Sharpe of 1.50m prints "1.5".
        return string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("RiskPortfolioFormatBacktestPortfolioStats", "组合 年化 {0:0.##}% / 波动 {1:0.##}% / 最大回撤 {2:0.##}% / 夏普 {3:0.##}；"),
            cagrPct, volPct, maxDrawdownPct, sharpe);
    }

    /// <summary>基准两项指标句。</summary>
    public static string FormatBacktestBench(decimal benchCagrPct, decimal benchMaxDrawdownPct) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("RiskPortfolioFormatBacktestBench", "沪深300 年化 {0:0.##}% / 最大回撤 {1:0.##}%；"), benchCagrPct, benchMaxDrawdownPct);

    /// <summary>beta。</summary>
    public static string FormatBacktestBeta(decimal portfolioBeta) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("RiskPortfolioFormatBacktestBeta", "对沪深300 beta {0:0.00}（3 年周频）；"), portfolioBeta);
}
