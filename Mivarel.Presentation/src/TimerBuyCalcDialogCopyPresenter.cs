/*
 * Supplies the investment calculator dialog's field labels and its validation and empty-result
 * messages as read-only properties. Each property calls UiMessages.Get with its own key and a
 * Chinese default text on every read, so nothing is cached here and the text is looked up again
 * each time.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// <see cref="InvestmentCalcDialog"/> 输入框占位 / Toast 文案（原码常量化）。
/// </summary>
public static class TimerBuyCalcDialogCopyPresenter
{
    /// <summary>
    /// The default text numbers weekdays 0 (Sunday) to 6 (Saturday), the same 0..6 range that
    /// TimerBuyPeriodInputPresenter.ClampWeekday enforces.
    /// </summary>
    public static string PeriodWeekdayLabel => UiMessages.Get("TimerBuyCalcDialogPeriodWeekdayLabel", "星期(0日-6六)");
    public static string PeriodDayIgnored => UiMessages.Get("TimerBuyCalcDialogPeriodDayIgnored", "定投日(忽略)");
    public static string PeriodMonthDay => UiMessages.Get("TimerBuyCalcDialogPeriodMonthDay", "每月几号");
    public static string NeedSelectFund => UiMessages.Get("TimerBuyCalcDialogNeedSelectFund", "请选择基金!");
    public static string NeedBeginEndDates => UiMessages.Get("TimerBuyCalcDialogNeedBeginEndDates", "请填写定投起止日期!");
    public static string BeginBeforeEnd => UiMessages.Get("TimerBuyCalcDialogBeginBeforeEnd", "定投开始日期应早于结束日期!");
    public static string NeedValidAmount => UiMessages.Get("TimerBuyCalcDialogNeedValidAmount", "请输入正确的每期定投金额!");
    public static string NeedValidFeeRate => UiMessages.Get("TimerBuyCalcDialogNeedValidFeeRate", "请输入正确的定投费率!");
    public static string NeedRedeemDate => UiMessages.Get("TimerBuyCalcDialogNeedRedeemDate", "请填写赎回日期!");
    public static string RedeemAfterEnd => UiMessages.Get("TimerBuyCalcDialogRedeemAfterEnd", "赎回日期应晚于定投结束日期!");
    public static string NeedValidRedeemFee => UiMessages.Get("TimerBuyCalcDialogNeedValidRedeemFee", "请输入正确的赎回费率!");
    public static string ResultEmpty => UiMessages.Get("TimerBuyCalcDialogResultEmpty", "计算结果为空，请检查输入。");
}
