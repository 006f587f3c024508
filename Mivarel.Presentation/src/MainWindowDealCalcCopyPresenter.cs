/*
 * Gives the main window's deal-calculator texts: window-not-ready notices, titles, short names,
 * and errors for when the timer-buy, system, purchase or redeem calculator fails to open. Plain
 * texts come straight from UiMessages.Get. The Format methods fetch a template the same way and
 * fill its placeholders with string.Format under the invariant culture, so the output does not
 * depend on the machine's locale.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>主窗口定投 / 计算器非定投分支 <c>UiMessage</c> 文案辅助。</summary>
public static class MainWindowDealCalcCopyPresenter
{
    public static string TimerBuyWindowNotReady =>
        UiMessages.Get("MainWindowDealCalcTimerBuyWindowNotReady", "定投计算器：窗口未就绪");

    public static string NoTimerBuyDatesInRange => UiMessages.Get(
        "MainWindowDealCalcNoTimerBuyDatesInRange",
        "所选区间内未生成定投日期，请调整起止日期或周期!");

    public static string MoneyNoWanfenYield =>
        UiMessages.Get("MainWindowDealCalcMoneyNoWanfenYield", "未获取到该货币基金的万份收益数据，无法计算收益!");

    public static string TimerBuyTitle => UiMessages.Get("MainWindowDealCalcTimerBuyTitle", "定投计算器");

    public static string TimerBuySimResult =>
        UiMessages.Get("MainWindowDealCalcTimerBuySimResult", "定投模拟结果");

    public static string PurchaseWindowNotReady =>
        UiMessages.Get("MainWindowDealCalcPurchaseWindowNotReady", "申认购计算器：窗口未就绪");

    public static string RedeemWindowNotReady =>
        UiMessages.Get("MainWindowDealCalcRedeemWindowNotReady", "赎回计算器：窗口未就绪");

    public static string PurchaseTitle => UiMessages.Get("MainWindowDealCalcPurchaseTitle", "申认购计算器");
    public static string RedeemTitle => UiMessages.Get("MainWindowDealCalcRedeemTitle", "赎回计算器");
    public static string PurchaseShort => UiMessages.Get("MainWindowDealCalcPurchaseShort", "申认购");
    public static string RedeemShort => UiMessages.Get("MainWindowDealCalcRedeemShort", "赎回");

    /// <summary>
    /// A null message leaves the {0} slot empty, because string.Format writes null arguments as
    /// empty text.
    /// </summary>
    public static string FormatOpenTimerBuyFailed(string message) => string.Format(
        CultureInfo.InvariantCulture,
        UiMessages.Get("MainWindowDealCalcFormatOpenTimerBuyFailed", "打开定投计算器失败：{0}"),
        message);

    public static string FormatOpenSystemCalcFailed(string message) => string.Format(
        CultureInfo.InvariantCulture,
        UiMessages.Get("MainWindowDealCalcFormatOpenSystemCalcFailed", "打开系统计算器失败：{0}"),
        message);

    /// <summary>
    /// isPurchase picks PurchaseShort or RedeemShort for {0}, and message goes into {1}; with the
    /// template shown, isPurchase true and message "timeout" yield 打开申认购计算器失败：timeout.
    /// </summary>
    public static string FormatOpenPurchaseOrRedeemFailed(bool isPurchase, string message) => string.Format(
        CultureInfo.InvariantCulture,
        UiMessages.Get("MainWindowDealCalcFormatOpenPurchaseOrRedeemFailed", "打开{0}计算器失败：{1}"),
        isPurchase ? PurchaseShort : RedeemShort,
        message);
}
