/*
 * Formats a normalized weight as a one-decimal percent with invariant culture, e.g. 0.1234 becomes
 * "12.3%".
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 扇区百分比格式化：归一化占比换算为百分比，固定一位小数。
/// </summary>
public static class AccountPieChartPercentTextPresenter
{
    /// <summary>将归一化占比转为 <c>XX.X%</c> 字面串。</summary>
    public static string FormatWeightPercent(double weight)
    {
        return (weight * 100d).ToString("0.0", CultureInfo.InvariantCulture) + "%";
    }
}
