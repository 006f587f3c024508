using System.Globalization;

namespace Mivarel.Application;

/// <summary>
/// 账户金额 / 百分比 / 份额格式化的单一来源（千分位，固定小数位，与区域设置无关）。
/// </summary>
public static class AccountNumberFormat
{
    /// <summary>金额：两位小数，如 12,345.60。</summary>
    public static string Money(decimal value) => value.ToString("N2", CultureInfo.InvariantCulture);

    /// <summary>已是百分数的值：两位小数加 %，如 3.25%。</summary>
    public static string Percent(decimal value) => value.ToString("N2", CultureInfo.InvariantCulture) + "%";

    /// <summary>份额：按给定小数位。</summary>
    public static string Share(decimal value, int decimals)
        => value.ToString("N" + Math.Clamp(decimals, 0, 8).ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
}
