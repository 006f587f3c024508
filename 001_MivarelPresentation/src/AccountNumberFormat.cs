using System.Globalization;

namespace Mivarel.Application;

/// <summary>
/// 账户金额、百分比与份额格式化的单一来源（固定 InvariantCulture）。
/// </summary>
public static class AccountNumberFormat
{
    /// <summary>金额：千分位、两位小数。</summary>
    public static string Money(decimal value) => value.ToString("N2", CultureInfo.InvariantCulture);

    /// <summary>百分比：两位小数加 %（输入已是百分数）。</summary>
    public static string Percent(decimal value) => value.ToString("0.00", CultureInfo.InvariantCulture) + "%";

    /// <summary>份额：按给定小数位，不加千分位。</summary>
    public static string Share(decimal value, int decimals)
        => value.ToString("F" + decimals.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
}
