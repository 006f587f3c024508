/*
 * Holds the text for the timer-buy compare flow in the main window. Fixed labels and prompts are
 * properties that call UiMessages.Get again on every access. The Format methods fill keyed Chinese
 * templates with string.Format under the invariant culture, so decimals always use a dot. The
 * fallback templates show money with two decimals, shares with up to four, and net value with
 * exactly four, all through format specifiers inside the templates.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>Timer-buy compare host copy for the main window.</summary>
public static class MainWindowTimerBuyCompareCopyPresenter
{
    public static string Title =>
        UiMessages.Get("MainWindowTimerBuyCompareTitle", "定投比较");

    public static string SettingsOpened =>
        UiMessages.Get("MainWindowTimerBuyCompareSettingsOpened", "定投比较设置已打开");

    public static string SettingsTitle =>
        UiMessages.Get("MainWindowTimerBuyCompareSettingsTitle", "定投比较设置");

    public static string SettingsTimeoutReset =>
        UiMessages.Get("MainWindowTimerBuyCompareSettingsTimeoutReset", "定投比较设置超时已复位，请再点一次");

    public static string SettingsUiNotReady =>
        UiMessages.Get("MainWindowTimerBuyCompareSettingsUiNotReady", "定投比较设置：窗口未就绪，请稍后再试");

    public static string NeedSelectFunds =>
        UiMessages.Get("MainWindowTimerBuyCompareNeedSelectFunds", "请选择进行定投比较的基金");

    public static string NeedRangeFirst =>
        UiMessages.Get("MainWindowTimerBuyCompareNeedRangeFirst", "定投比较：请先设定范围");

    public static string NoFundMatchStartDate =>
        UiMessages.Get("MainWindowTimerBuyCompareNoFundMatchStartDate", "没有符合定投开始日期的基金！");

    public static string Cancelled =>
        UiMessages.Get("MainWindowTimerBuyCompareCancelled", "定投比较已取消");

    public static string DetailTitle =>
        UiMessages.Get("MainWindowTimerBuyCompareDetailTitle", "定投比较详细");

    public static string Close =>
        UiMessages.Get("MainWindowTimerBuyCompareClose", "关闭");

    /// <summary>
    /// The limit of 20 appears only in this text; no capping of deal lines happens in this class.
    /// </summary>
    public static string ExpandDealsLead =>
        UiMessages.Get("MainWindowTimerBuyCompareExpandDealsLead", "展开成交（最多 20 笔）：");

    public static string FormatSettingsFailed(string message)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("TimerBuyCompareFormatSettingsFailed", "定投比较设置失败：{0}"), message);

    /// <summary>
    /// indexOneBased is printed as given, so the first of three funds passes 1: 1, 3, "000001" give
    /// "定投比较：1/3 000001".
    /// </summary>
    public static string FormatProgress(int indexOneBased, int total, string code)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("TimerBuyCompareFormatProgress", "定投比较：{0}/{1} {2}"), indexOneBased, total, code);

    public static string FormatCompleted(int count)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("TimerBuyCompareFormatCompleted", "定投比较完成：{0} 只"), count);

    public static string FormatFailed(string message)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("TimerBuyCompareFormatFailed", "定投比较失败：{0}"), message);

    /// <summary>
    /// first is inserted as ready-made text, while profit goes through 0.00, so 12.347 prints as
    /// 12.35.
    /// </summary>
    public static string FormatDetailStatus(string fundCode, string fundName, int purchases, string first, decimal profit)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("TimerBuyCompareFormatDetailStatus", "定投比较详细：{0} {1} · 期数 {2} · 首次 {3} · 收益 {4:0.00}"),
            fundCode, fundName, purchases, first, profit);

    public static string FormatPeriodCount(int count)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("TimerBuyCompareFormatPeriodCount", "定投期数：{0}"), count);

    public static string FormatTotalInvest(decimal amount)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("TimerBuyCompareFormatTotalInvest", "累计投入：{0:0.00}"), amount);

    /// <summary>
    /// A null rate prints as 0.00%, the same as a real zero return; for example 15.5 and null give
    /// "收益：15.50（0.00%）".
    /// </summary>
    public static string FormatProfit(decimal profit, decimal? profitRatePercent)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("TimerBuyCompareFormatProfit", "收益：{0:0.00}（{1:0.00}%）"), profit, profitRatePercent ?? 0);

    /// <summary>
    /// 0.#### keeps up to four decimals and drops trailing zeros, so a share of 100.50 prints as
    /// 100.5, while a market value of 1234.5 prints as 1234.50.
    /// </summary>
    public static string FormatHoldings(decimal share, decimal marketValue)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("TimerBuyCompareFormatHoldings", "持有份额：{0:0.####}  市值：{1:0.00}"), share, marketValue);

    /// <summary>
    /// A null netNav prints as 0.0000; ymd and purchaseLabel are inserted unchanged, separated by
    /// two spaces.
    /// </summary>
    public static string FormatDealLine(string ymd, string purchaseLabel, decimal amount, decimal share, decimal? netNav)
        => string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("TimerBuyCompareFormatDealLine", "{0}  {1}  {2:0.00}  份额 {3:0.####}  净值 {4:0.0000}"),
            ymd, purchaseLabel, amount, share, netNav ?? 0);
}
