/*
 * Formats nullable decimals for the comparison table's money, percent and net-value columns as
 * fixed decimals in InvariantCulture. A null value gets the shared "---" placeholder, and the
 * non-null FormatMoney overload routes through the nullable one.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// <see cref="TimerBuyCompareWindow"/> 行级文本格式化。
/// 全部 <c>"---"</c> 一致。
/// </summary>
public static class TimerBuyCompareFormatPresenter
{
    private const string PlaceholderNull = "---";

    private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    /// <summary>金额列：0.00 指定制式。</summary>
    public static string FormatMoney(decimal? value)
    {
        if (value.HasValue)
        {
            // Two fixed decimals with no grouping, so 1234.5 becomes "1234.50".
            return value.Value.ToString("0.00", Inv);
        }

        return PlaceholderNull;
    }

    /// <summary>便利重载：非 nullable 情况下使用。</summary>
    public static string FormatMoney(decimal value) => FormatMoney((decimal?)value);

    /// <summary>比例列：0.00% 指定制式。</summary>
    public static string FormatPct(decimal? value)
    {
        if (value.HasValue)
        {
            // The value is not scaled by 100, so 12.3 becomes "12.30%", unlike the standard P
            // format.
            return value.Value.ToString("0.00", Inv) + '%';
        }

        return PlaceholderNull;
    }

    /// <summary>净值列：0.0000 指定制式（基金净值多位小数显示）。</summary>
    public static string FormatNav(decimal? value)
    {
        if (value.HasValue)
        {
            // 1.2 becomes "1.2000".
            return value.Value.ToString("0.0000", Inv);
        }

        return PlaceholderNull;
    }
}
