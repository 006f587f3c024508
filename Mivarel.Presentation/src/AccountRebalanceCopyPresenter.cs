/*
 * Turns an AccountRebalancePlan into user-facing text: a full summary with all eight plan numbers,
 * a direction-only summary, and one detail line per asset class. Each label is looked up through
 * UiMessages.Get by key, with a Chinese fallback. Numbers are formatted with the current culture
 * to two decimals. A null plan throws NullReferenceException on the first property access.
 * AccountRebalancePlanner.Build returns null below 90% coverage, so callers must check its result
 * before formatting.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class AccountRebalanceCopyPresenter
{
    /// <summary>
    /// Expression-bodied, so every access calls UiMessages.Get again instead of caching the text.
    /// </summary>
    public static string FillAdviceButton => UiMessages.Get("AccountRebalanceFillAdviceButton", "填入调整建议");
    public static string ActionSuggestEquity => UiMessages.Get("AccountRebalanceActionSuggestEquity", "建议调仓·权益");
    public static string ActionSuggestFixed => UiMessages.Get("AccountRebalanceActionSuggestFixed", "建议调仓·固收货币");
    public static string Disclaimer => UiMessages.Get("AccountRebalanceDisclaimer", "以下为配置建议，不视为买卖指令；本应用无法下单。");

    /// <summary>
    /// Placeholders 0 to 7 take the eight arguments below in order, so reordering them changes
    /// which number lands where. Disclaimer is appended after the formatted sentence, so the
    /// summary always ends with it.
    /// </summary>
    public static string FormatSummary(AccountRebalancePlan plan) =>
        string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get(
                "AccountRebalanceFormatSummary",
                "建议：权益目标 {0:0.00}%（当前 {1:0.00}%），固收+货币目标 {2:0.00}%（当前 {3:0.00}%）。权益建议买入 {4:0.00}、卖出 {5:0.00}；固收+货币建议买入 {6:0.00}、卖出 {7:0.00}。"),
            plan.TargetEquityPct,
            plan.CurrentEquityPct,
            plan.TargetFixedCashPct,
            plan.CurrentFixedCashPct,
            plan.EquityBuyAmount,
            plan.EquitySellAmount,
            plan.FixedCashBuyAmount,
            plan.FixedCashSellAmount) + Disclaimer;

    /// <summary>
    /// Shows the target and current shares, then only the directions of change with no amounts. For
    /// example, an equity buy of 500 and a fixed-income sell of 500 give the band text followed by
    /// "建议增配权益、减配固收+货币。".
    /// </summary>
    public static string FormatDiagnosisDirectionSummary(AccountRebalancePlan plan)
    {
        var band = string.Format(
            CultureInfo.CurrentCulture,
            UiMessages.Get("AccountRebalanceFormatDiagnosisBand", "权益目标 {0:0.00}%（当前 {1:0.00}%），固收+货币目标 {2:0.00}%（当前 {3:0.00}%）。"),
            plan.TargetEquityPct,
            plan.CurrentEquityPct,
            plan.TargetFixedCashPct,
            plan.CurrentFixedCashPct);

        // One slot per amount field. For a plan built by AccountRebalancePlanner, at most one of
        // each buy/sell pair is non-zero.
        var pieces = new List<string>(4);
        if (plan.EquityBuyAmount > 0m)
            pieces.Add(UiMessages.Get("AccountRebalanceDirAddEquity", "增配权益"));
        if (plan.EquitySellAmount > 0m)
            pieces.Add(UiMessages.Get("AccountRebalanceDirCutEquity", "减配权益"));
        if (plan.FixedCashBuyAmount > 0m)
            pieces.Add(UiMessages.Get("AccountRebalanceDirAddFixed", "增配固收+货币"));
        if (plan.FixedCashSellAmount > 0m)
            pieces.Add(UiMessages.Get("AccountRebalanceDirCutFixed", "减配固收+货币"));

        // The no-action text appears only when all four amounts are zero. That includes deltas
        // whose money amount rounds to 0.00.
        var tail = pieces.Count == 0
            ? UiMessages.Get("AccountRebalanceDirNoAction", "当前接近目标带，暂无需方向性调整。")
            : string.Format(
                CultureInfo.CurrentCulture,
                UiMessages.Get("AccountRebalanceDirSuggestLead", "建议{0}。"),
                string.Join("、", pieces));

        return band + tail;
    }

    /// <summary>
    /// Returns an empty string when both equity amounts are zero. The full-width semicolon is added
    /// only when both a buy and a sell part are present.
    /// </summary>
    public static string FormatEquityDetail(AccountRebalancePlan plan)
    {
        var sb = new System.Text.StringBuilder();
        if (plan.EquityBuyAmount > 0m)
            sb.Append(string.Format(
                CultureInfo.CurrentCulture,
                UiMessages.Get("AccountRebalanceFormatEquityBuy", "建议买入权益约 {0:0.00}"),
                plan.EquityBuyAmount));
        if (plan.EquitySellAmount > 0m)
        {
            if (sb.Length > 0)
                sb.Append('；');
            sb.Append(string.Format(
                CultureInfo.CurrentCulture,
                UiMessages.Get("AccountRebalanceFormatEquitySell", "建议卖出权益约 {0:0.00}"),
                plan.EquitySellAmount));
        }

        return sb.ToString();
    }

    /// <summary>
    /// Same layout as FormatEquityDetail, applied to the fixed-income and cash amounts.
    /// </summary>
    public static string FormatFixedDetail(AccountRebalancePlan plan)
    {
        var sb = new System.Text.StringBuilder();
        if (plan.FixedCashBuyAmount > 0m)
            sb.Append(string.Format(
                CultureInfo.CurrentCulture,
                UiMessages.Get("AccountRebalanceFormatFixedBuy", "建议买入固收/货币约 {0:0.00}"),
                plan.FixedCashBuyAmount));
        if (plan.FixedCashSellAmount > 0m)
        {
            if (sb.Length > 0)
                sb.Append('；');
            sb.Append(string.Format(
                CultureInfo.CurrentCulture,
                UiMessages.Get("AccountRebalanceFormatFixedSell", "建议卖出固收/货币约 {0:0.00}"),
                plan.FixedCashSellAmount));
        }

        return sb.ToString();
    }
}
