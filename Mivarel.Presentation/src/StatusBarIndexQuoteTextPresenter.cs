/*
 * Formats an index last price with two decimals and derives a signed change percent and a tone
 * sign from the previous close.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 指数行 Last / 涨跌文本与 ToneSign——不触 UI brush。
/// </summary>
public static class StatusBarIndexQuoteTextPresenter
{
    public static (string LastText, string ChangePercentText, int ToneSign) Format(double last, double prevClose)
    {
        // 正检：有价但无前收 → 不显示正负号、不染色（---）。
        var lastText = last.ToString("0.00", CultureInfo.InvariantCulture);
        if (last > 0d && prevClose <= 0d)
        {
            return (lastText, "---", 0);
        }

        var delta = prevClose > 0d ? last - prevClose : 0d;
        var percent = prevClose > 0d ? delta / prevClose * 100d : 0d;
        var tone = delta > 0d ? 1 : delta < 0d ? -1 : 0;
        // Example: last 101 and prevClose 100 give delta 1, percent 1, text +1.00% and tone 1.
        // Equal prices, or a non-positive last with no previous close, give 0.00% and tone 0.
        var change = percent == 0d && delta == 0d ? "0.00%" : $"{percent:+0.00;-0.00;0.00}%";
        return (lastText, change, tone);
    }
}
