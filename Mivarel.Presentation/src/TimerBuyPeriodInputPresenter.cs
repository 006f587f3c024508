using System;

namespace Mivarel.Presentation;

/// <summary>
/// <see cref="InvestmentCalcDialog"/> 周期 Slider 取整规则。
/// 纯函数最小切片。
/// </summary>
public static class TimerBuyPeriodInputPresenter
{
    /// <summary>周频 <c>0..6</c> round（Slider 档位）。</summary>
    public static int ClampWeekday(double rawValue) =>
        Math.Clamp((int)Math.Round(rawValue), 0, 6);

    /// <summary>月频 <c>1..31</c> round。</summary>
    public static int ClampMonthDay(double rawValue) =>
        Math.Clamp((int)Math.Round(rawValue), 1, 31);

    /// <summary>每期天数 &gt;= 1（max(1, round(raw))）。</summary>
    public static int ResolvePeriodCount(double rawValue) =>
        (int)Math.Max(1.0, Math.Round(rawValue));

    /// <summary>日频=0；其他 round(raw)。</summary>
    public static int ResolvePeriodDay(double rawValue, bool isDaily) =>
        isDaily ? 0 : (int)Math.Round(rawValue);
}
