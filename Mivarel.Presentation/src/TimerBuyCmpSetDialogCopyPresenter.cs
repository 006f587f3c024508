/*
 * Provides the comparison-settings dialog's unit and period labels, its weekday names, its
 * validation messages and two number formatters. The text properties and both formatters fetch
 * their text from UiMessages.Get by key, with a Chinese default, each time they are called; only
 * WeekdayNames is a fixed array. The formatters fill the template using InvariantCulture, so the
 * number is written the same way in every locale.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// <see cref="TimerBuyCmpSetDialog"/> 下拉单位 / 校验文案（原码常量化）。
/// </summary>
public static class TimerBuyCmpSetDialogCopyPresenter
{
    public static string UnitYuan => UiMessages.Get("TbCmpSetUnitYuan", "元");
    public static string UnitPercent => UiMessages.Get("TbCmpSetUnitPercent", "%");
    public static string PeriodMonth => UiMessages.Get("TbCmpSetPeriodMonth", "月");
    public static string PeriodWeek => UiMessages.Get("TbCmpSetPeriodWeek", "周");
    public static string PeriodDay => UiMessages.Get("TbCmpSetPeriodDay", "日");
    /// <summary>
    /// Index 0 is blank, so the five named entries sit at indices 1 to 5 and a 1-based weekday
    /// number selects its name directly.
    /// </summary>
    public static readonly string[] WeekdayNames =
    [
        string.Empty,
        "星期一",
        "星期二",
        "星期三",
        "星期四",
        "星期五",
    ];
    public static string NeedValidBeginDate => UiMessages.Get("TbCmpSetNeedValidBeginDate", "请输入正确的开始日期!");
    public static string NeedValidEndDate => UiMessages.Get("TbCmpSetNeedValidEndDate", "请输入正确的结束日期!");
    public static string NeedValidPeriodType => UiMessages.Get("TbCmpSetNeedValidPeriodType", "请选中正确的定投类型!");
    public static string NeedValidAmount => UiMessages.Get("TbCmpSetNeedValidAmount", "请输入正确的定投金额!");
    public static string NeedValidFeeRate => UiMessages.Get("TbCmpSetNeedValidFeeRate", "请输入正确的交易费率!");
    public static string NeedValidRedeemDate => UiMessages.Get("TbCmpSetNeedValidRedeemDate", "请输入正确的赎回日期!");
    public static string NeedValidRedeemFee => UiMessages.Get("TbCmpSetNeedValidRedeemFee", "请输入正确的赎回费率!");
    public static string NeedValidStatDate => UiMessages.Get("TbCmpSetNeedValidStatDate", "请输入正确的统计日期!");
    public static string NeedSelectFunds => UiMessages.Get("TbCmpSetNeedSelectFunds", "请先设定比较范围（选择基金）!");

    /// <summary>
    /// With the default template, a count of 3 yields "已选 3 只".
    /// </summary>
    public static string FormatSelectedCount(int count) =>
        string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("TbCmpSetFormatSelectedCount", "已选 {0} 只"),
            count);

    /// <summary>
    /// With the default template, day 15 yields "15日".
    /// </summary>
    public static string FormatMonthDay(int day) =>
        string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("TbCmpSetFormatMonthDay", "{0}日"),
            day);
}
