/*
 * Builds the user-facing text for an account diagnosis, such as dimension names, titles, advice
 * lines and fund labels, by looking each text up in UiMessages under a resource key with an inline
 * Chinese text as the second argument. Bare texts are exposed as expression-bodied properties, so
 * they are looked up again on every read and nothing is cached. Format methods place
 * already-formatted values (percentages, dates, counts) into looked-up templates with
 * string.Format under the current culture. Fund lists are built in layers: FormatFundLabel names
 * one fund, FormatFundEvidence adds its share, and FormatRelatedFundsLine joins several. The class
 * keeps no state, so calls can happen in any order.
 */
using System;
using System.Globalization;
using System.Linq;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// One fund cited as evidence in a diagnosis line. PctOfWealth is optional, and when it is null
/// FormatFundEvidence shows the label alone. The value is printed followed by a literal "%", so it
/// must already be in percent units: 12.3m is shown as "12.30%", not as a fraction.
/// </summary>
public sealed record AccountDiagnosisRelatedFund(
    string FundCode,
    string FundName,
    decimal? PctOfWealth = null);

/// <summary>
/// Holds only static members. Callers pick the property or Format method that matches a finding and
/// get back a finished string, and no method here checks or compares the values it is given.
/// </summary>
public static class AccountDiagnosisCopyPresenter
{
    /// <summary>
    /// Each dimension name is a getter that calls UiMessages.Get on every access. A change in the
    /// message source is therefore seen on the next read, and repeated reads repeat the lookup.
    /// </summary>
    public static string DimDataQuality => UiMessages.Get("AccountDiagDimDataQuality", "数据质量");
    public static string DimAssetStructure => UiMessages.Get("AccountDiagDimAssetStructure", "资产结构");
    public static string DimConcentration => UiMessages.Get("AccountDiagDimConcentration", "集中度");
    public static string DimReturnRisk => UiMessages.Get("AccountDiagDimReturnRisk", "收益风险");
    public static string DimProfileDrift => UiMessages.Get("AccountDiagDimProfileDrift", "画像偏离");
    public static string DimMultiProduct => UiMessages.Get("AccountDiagDimMultiProduct", "多产品");
    public static string DimMarket => UiMessages.Get("AccountDiagDimMarket", "市场环境");
    public static string DimPolicyNews => UiMessages.Get("AccountDiagDimPolicyNews", "政策新闻");
    public static string DimRebalance => UiMessages.Get("AccountDiagDimRebalance", "再平衡建议");
    public static string RebalanceAmountTitle => UiMessages.Get("AccountDiagRebalanceAmountTitle", "再平衡建议");
    public static string RebalanceSeePortfolioAdvice => UiMessages.Get("AccountDiagRebalanceSeePortfolioAdvice", "具体金额见工具栏「组合」→「填入调整建议」；本应用无法下单。");
    public static string NoLocalStatsTitle => UiMessages.Get("AccountDiagNoLocalStatsTitle", "暂无本机统计");
    public static string NoLocalStatsAdvice => UiMessages.Get("AccountDiagNoLocalStatsAdvice", "请先录入成交或同步账户后再诊断。");
    public static string TotalAssetEmptyTitle => UiMessages.Get("AccountDiagTotalAssetEmptyTitle", "总资产为空");
    public static string TotalAssetEmptyAdvice => UiMessages.Get("AccountDiagTotalAssetEmptyAdvice", "确认是否已录入存款/申购，或检查成交日期与净值。");
    public static string CashLowAdvice => UiMessages.Get("AccountDiagCashLowAdvice", "建议保留一定现金/货币仓，便于申赎与回撤缓冲。");
    public static string CashHighAdvice => UiMessages.Get("AccountDiagCashHighAdvice", "若非保守型，可考虑逐步配置债基或均衡组合。");
    public static string StructureOkAdvice => UiMessages.Get("AccountDiagStructureOkAdvice", "结构处于常见区间；可结合风险类型做精细对照。");
    public static string NoFundHoldingTitle => UiMessages.Get("AccountDiagNoFundHoldingTitle", "无基金持仓");
    public static string NoFundHoldingAdvice => UiMessages.Get("AccountDiagNoFundHoldingAdvice", "仅现金或非基金产品时，基金组合诊断暂不可用。");
    public static string SingleAlertAdvice => UiMessages.Get("AccountDiagSingleAlertAdvice", "建议分散至多只基金，降低单一标的风险。");
    public static string SingleWarnAdvice => UiMessages.Get("AccountDiagSingleWarnAdvice", "关注集中度，必要时做再平衡。");
    public static string ConcentrationOkAdvice => UiMessages.Get("AccountDiagConcentrationOkAdvice", "集中度尚可。");
    public static string DrawdownAlertAdvice => UiMessages.Get("AccountDiagDrawdownAlertAdvice", "回撤较大，请留意波动并核对是否偏离风险承受能力。");
    public static string DrawdownWarnAdvice => UiMessages.Get("AccountDiagDrawdownWarnAdvice", "关注阶段回撤，避免在低点非理性赎回。");
    public static string DrawdownOkAdvice => UiMessages.Get("AccountDiagDrawdownOkAdvice", "回撤处于相对可控区间。");
    public static string DrawdownSparseAdvice => UiMessages.Get("AccountDiagDrawdownSparseAdvice", "成交稀疏时回撤仅供参考。");
    public static string DrawdownInsufficientTitle => UiMessages.Get("AccountDiagDrawdownInsufficientTitle", "回撤数据不足");
    public static string RiskUnsetTitle => UiMessages.Get("AccountDiagRiskUnsetTitle", "尚未设置风险类型");
    public static string RiskUnsetAdvice => UiMessages.Get("AccountDiagRiskUnsetAdvice", "请在客户档案勾选保守/稳健/激进，以便对照推荐组合。");
    public static string RiskLowTitleSuffix => UiMessages.Get("AccountDiagRiskLowTitleSuffix", "：风险资产偏低");
    public static string RiskHighTitleSuffix => UiMessages.Get("AccountDiagRiskHighTitleSuffix", "：风险资产偏高");
    public static string RiskOkTitleSuffix => UiMessages.Get("AccountDiagRiskOkTitleSuffix", "：落在目标带附近");
    public static string OtherConservativeAdvice => UiMessages.Get("AccountDiagOtherConservativeAdvice", "保守型客户持有贵金属/原油类敞口，请做适当性说明。");
    public static string OtherOkAdvice => UiMessages.Get("AccountDiagOtherOkAdvice", "保障类与商品类已单独记账，不与基金权益仓简单混算。");
    public static string MissingNavTitle => UiMessages.Get("AccountDiagMissingNavTitle", "部分持仓缺净值");
    public static string MissingNavAdvice => UiMessages.Get("AccountDiagMissingNavAdvice", "市值可能不准，请刷新净值或检查成交净值字段。");
    public static string LocalStatsOkTitle => UiMessages.Get("AccountDiagLocalStatsOkTitle", "本机统计可用");
    public static string MarketNotReadyTitle => UiMessages.Get("AccountDiagMarketNotReadyTitle", "行情结构结论未就绪");
    public static string MarketNotReadyAdvice => UiMessages.Get("AccountDiagMarketNotReadyAdvice", "暂无市场结构快照，行业倾斜仅供参考。");
    /// <summary>
    /// The percentage comes in as an already-formatted string and is placed unchanged.
    /// CurrentCulture only matters for values that are not already strings.
    /// </summary>
    public static string FormatCashLowTitle(string pct) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountDiagCashLowTitle", "现金占比偏低（{0}）"), pct);
    public static string FormatCashHighTitle(string pct) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountDiagCashHighTitle", "现金占比偏高（{0}）"), pct);
    public static string FormatStructureOkTitle(string cashPct, string fundPct) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDiagStructureOkTitle", "现金 {0} / 基金 {1}"),
            cashPct,
            fundPct);

    public static string FormatSingleAlertTitle(string pct) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountDiagSingleAlertTitle", "单基占比过高（{0}）"), pct);
    public static string FormatSingleWarnTitle(string pct) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountDiagSingleWarnTitle", "单基占比较高（{0}）"), pct);
    /// <summary>
    /// The int count is the only non-string argument among these title helpers, so here
    /// CurrentCulture formatting actually applies to a number (for example 3 becomes "3").
    /// </summary>
    public static string FormatConcentrationOkTitle(int held, string maxPct) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountDiagConcentrationOkTitle", "持仓 {0} 只，最大单基 {1}"), held, maxPct);
    /// <summary>
    /// The alert and warn variants differ only in their resource key and template. Both take the
    /// top-fund share and the effective-holdings figure as preformatted strings, in that order.
    /// </summary>
    public static string FormatConcentrationAlertTitle(
        string top1Pct,
        string effectiveHoldings) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDiagConcentrationAlertTitle", "单基占总财富 {0}（有效持仓 {1}）"),
            top1Pct,
            effectiveHoldings);

    public static string FormatConcentrationWarnTitle(
        string top1Pct,
        string effectiveHoldings) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDiagConcentrationWarnTitle", "单基占总财富 {0}，留意集中度（有效持仓 {1}）"),
            top1Pct,
            effectiveHoldings);

    /// <summary>
    /// The named variants put a fund label in slot {0} ahead of the share and effective holdings. A
    /// label built by FormatFundLabel fits that slot, but any string is accepted as given.
    /// </summary>
    public static string FormatConcentrationNamedAlertTitle(
        string fundLabel,
        string top1Pct,
        string effectiveHoldings) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDiagConcentrationNamedAlertTitle", "{0} 占总财富 {1}（有效持仓 {2}）"),
            fundLabel,
            top1Pct,
            effectiveHoldings);

    public static string FormatConcentrationNamedWarnTitle(
        string fundLabel,
        string top1Pct,
        string effectiveHoldings) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDiagConcentrationNamedWarnTitle", "{0} 占总财富 {1}，留意集中度（有效持仓 {2}）"),
            fundLabel,
            top1Pct,
            effectiveHoldings);

    /// <summary>
    /// HHI is passed as text, so its scale and precision are decided entirely by the caller.
    /// </summary>
    public static string FormatConcentrationAdvice(string top5PctOfFund, string hhi) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDiagConcentrationAdvice", "前五大占基金 {0}，HHI {1}"),
            top5PctOfFund,
            hhi);

    /// <summary>
    /// topFundsLine goes into the first slot as a ready-made string. Nothing here limits it to
    /// three funds or checks whether it is empty.
    /// </summary>
    public static string FormatConcentrationNamedAdvice(
        string topFundsLine,
        string top5PctOfFund,
        string hhi) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDiagConcentrationNamedAdvice", "前三：{0}。前五大占基金 {1}，HHI {2}"),
            topFundsLine,
            top5PctOfFund,
            hhi);

    /// <summary>
    /// Builds a display label from a code and a name, each trimmed after null is turned into empty.
    /// Traced cases: both empty gives "---"; code empty gives the name; name empty or equal to the
    /// code ignoring case gives the code; otherwise the result is "code name". For example, ("
    /// 110011 ", null) yields "110011".
    /// </summary>
    public static string FormatFundLabel(string? fundCode, string? fundName)
    {
        var code = (fundCode ?? string.Empty).Trim();
        var name = (fundName ?? string.Empty).Trim();
        if (string.IsNullOrEmpty(code))
            return string.IsNullOrEmpty(name) ? "---" : name;
        // Dropping a name that only repeats the code, in any letter case, avoids labels like "ABC
        // abc".
        if (string.IsNullOrEmpty(name) || string.Equals(name, code, StringComparison.OrdinalIgnoreCase))
            return code;
        return code + " " + name;
    }

    /// <summary>
    /// Appends the share in parentheses with InvariantCulture and two decimals, so the decimal
    /// point stays "." whatever the UI culture. For example, code "000001", name "X" and 12.3m give
    /// "000001 X(12.30%)".
    /// </summary>
    public static string FormatFundEvidence(AccountDiagnosisRelatedFund fund)
    {
        var label = FormatFundLabel(fund.FundCode, fund.FundName);
        // The property pattern binds the decimal only when PctOfWealth has a value, so a null
        // share adds no empty parentheses.
        if (fund.PctOfWealth is { } pct)
            return label + "(" + pct.ToString("0.00", CultureInfo.InvariantCulture) + "%)";
        return label;
    }

    /// <summary>
    /// Joins every fund's evidence text with the ideographic comma "、" and wraps the result in the
    /// related-funds template.
    /// </summary>
    public static string FormatRelatedFundsLine(
        System.Collections.Generic.IReadOnlyList<AccountDiagnosisRelatedFund> funds)
    {
        // Null or empty input returns an empty string instead of a template with nothing filled
        // in, so callers can test for emptiness to skip the line.
        if (funds is null || funds.Count == 0)
            return string.Empty;
        var joined = string.Join("、", funds.Select(FormatFundEvidence));
        return string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDiagRelatedFundsLine", "涉及：{0}"),
            joined);
    }

    public static string FormatMissingNavNamedTitle(string fundList) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountDiagMissingNavNamedTitle", "缺净值：{0}"), fundList);

    public static string FormatMissingNavNamedAdvice(string fundList) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDiagMissingNavNamedAdvice", "{0} 市值可能不准，请刷新净值或检查成交净值字段。"),
            fundList);

    public static string FormatProfileDriftFundHint(string fundList) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDiagProfileDriftFundHint", "主要持仓：{0}。"),
            fundList);

    public static string ConcentrationNoAllocationTitle => UiMessages.Get("AccountDiagConcentrationNoAllocationTitle", "集中度待分类");
    public static string ConcentrationNoAllocationAdvice => UiMessages.Get("AccountDiagConcentrationNoAllocationAdvice", "缺少基金风险分类，暂不计算集中度。");
    public static string FormatMaxDrawdownTitle(string pct) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountDiagMaxDrawdownTitle", "最大回撤约 {0}"), pct);
    /// <summary>
    /// The three risk title helpers fill a "{0}{1}" template with the display name and a separately
    /// looked-up suffix property. The title template and its suffix are two independent keys, and
    /// each is looked up on every call.
    /// </summary>
    public static string FormatRiskLowTitle(string riskDisplayName) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountDiagRiskLowTitle", "{0}{1}"), riskDisplayName, RiskLowTitleSuffix);

    public static string FormatRiskHighTitle(string riskDisplayName) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountDiagRiskHighTitle", "{0}{1}"), riskDisplayName, RiskHighTitleSuffix);

    public static string FormatRiskOkTitle(string riskDisplayName) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountDiagRiskOkTitle", "{0}{1}"), riskDisplayName, RiskOkTitleSuffix);

    /// <summary>
    /// The current share and the target band ends lo and hi are preformatted strings. This method
    /// and its high and ok siblings only word the finding; none of them compares the numbers.
    /// </summary>
    public static string FormatRiskLowAdvice(string equityPct, string lo, string hi) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDiagRiskLowAdvice", "当前基金约 {0}，目标带 {1}–{2}；可参考推荐组合逐步配置。"),
            equityPct,
            lo,
            hi);
    public static string FormatRiskHighAdvice(string equityPct, string lo, string hi) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDiagRiskHighAdvice", "当前基金约 {0}，目标带 {1}–{2}；建议降仓或增配货币/短债。"),
            equityPct,
            lo,
            hi);

    public static string FormatRiskOkAdvice(string equityPct, string lo, string hi) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDiagRiskOkAdvice", "基金约 {0}，目标 {1}–{2}。"),
            equityPct,
            lo,
            hi);

    public static string RiskClassificationMissingTitle =>
        UiMessages.Get("AccountDiagRiskClassificationMissingTitle", "持仓分类缺失");

    public static string RiskClassificationMissingAdvice =>
        UiMessages.Get("AccountDiagRiskClassificationMissingAdvice", "部分基金缺少风险分类，暂不判断权益超配/低配。");

    public static string FormatRiskCoverageLowTitle(string pct) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDiagRiskCoverageLowTitle", "基金分类覆盖率不足（{0}）"),
            pct);

    public static string RiskCoverageLowAdvice =>
        UiMessages.Get("AccountDiagRiskCoverageLowAdvice", "请刷新基金基础数据后再看风险画像。");

    /// <summary>
    /// The range helpers take the portfolio's min and max equity estimate plus the target band lo
    /// and hi. Which helper is called (high, low, ok or too wide) is decided by the caller, and the
    /// order of the values is not checked.
    /// </summary>
    public static string FormatRiskRangeHighAdvice(string min, string max, string lo, string hi) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDiagRiskRangeHighAdvice", "权益区间约 {0}–{1}，高于目标带 {2}–{3}；可考虑降低权益仓位。"),
            min,
            max,
            lo,
            hi);

    public static string FormatRiskRangeLowAdvice(string min, string max, string lo, string hi) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDiagRiskRangeLowAdvice", "权益区间约 {0}–{1}，低于目标带 {2}–{3}；可考虑逐步增加权益仓位。"),
            min,
            max,
            lo,
            hi);

    /// <summary>
    /// The too-wide title shows only the range itself. Its advice is a separate property with no
    /// placeholders.
    /// </summary>
    public static string FormatRiskRangeTooWideTitle(string min, string max) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDiagRiskRangeTooWideTitle", "权益区间过宽（{0}–{1}）"),
            min,
            max);

    public static string RiskRangeTooWideAdvice =>
        UiMessages.Get("AccountDiagRiskRangeTooWideAdvice", "混合型/可转债等基金的权益中枢差异较大，建议补充更精细的分类。");

    public static string FormatRiskRangeOkAdvice(string min, string max, string lo, string hi) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountDiagRiskRangeOkAdvice", "权益区间约 {0}–{1}，落在目标带 {2}–{3} 附近。"),
            min,
            max,
            lo,
            hi);
    public static string FormatOtherProductsTitle(string otherMv, string insure) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountDiagOtherProductsTitle", "其他产品市值约 {0}（保险 {1}）"), otherMv, insure);
    public static string FormatLocalStatsOkAdvice(string date) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountDiagLocalStatsOkAdvice", "统计日 {0}。"), date);

    public static string BullishTopEmpty => UiMessages.Get("AccountDiagBullishTopEmpty", "暂无偏多行业榜");
    public static string BullishTopLead => UiMessages.Get("AccountDiagBullishTopLead", "偏多：");
    /// <summary>
    /// Joins the names with "、" after the lead text. An empty sequence still yields just the lead,
    /// so showing BullishTopEmpty instead is up to the caller.
    /// </summary>
    public static string FormatBullishTop(System.Collections.Generic.IEnumerable<string> names) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountDiagBullishTop", "{0}{1}"), BullishTopLead, string.Join("、", names));
    public static string FormatMarketTitle(string tradeDate, string structureLabel) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountDiagMarketTitle", "大势 {0} · {1}"), tradeDate, structureLabel);
    public static string PolicyNotReadyTitle => UiMessages.Get("AccountDiagPolicyNotReadyTitle", "新闻主题未命中或不可用");
    public static string PolicyNotReadyAdvice => UiMessages.Get("AccountDiagPolicyNotReadyAdvice", "100 新闻快照暂无词表命中。");
    /// <summary>
    /// days is an int formatted under CurrentCulture, and topThemes is inserted as given.
    /// </summary>
    public static string FormatPolicyTitle(int days, string topThemes) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountDiagPolicyTitle", "近{0}日主题：{1}"), days, topThemes);
    public static string FormatPolicyAdvice(string sample) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountDiagPolicyAdvice", "例：{0}"), sample);
    /// <summary>
    /// Joins the theme, optional action advice and top list with the full-width stop "。". Only
    /// actionAdvice is checked: when it is null, empty or whitespace it is left out with its
    /// separator, so ("A", " ", "B") gives "A。B" and ("A", "C", "B") gives "A。C。B".
    /// </summary>
    public static string FormatMarketDetail(string theme, string actionAdvice, string tops)
    {
        if (string.IsNullOrWhiteSpace(actionAdvice))
            return theme + "。" + tops;
        return theme + "。" + actionAdvice + "。" + tops;
    }
}
