/*
 * Chooses colour hex strings for signed values. ResolveBrushHex colours an already-parsed value:
 * blank text, text containing "---", or a value within 1e-7 of zero is neutral.
 * ResolveTableCellBrushHex parses the cell text itself through TryParseSignedCell. It returns
 * eight-digit ARGB strings with full alpha, unlike the six-digit constants.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>MFC 解析主表 / 附加 标准列 signed 红绿 · 与 native 画笔 #FF3B42 / #00D66B / #F0F0F0 对齐。</summary>
public static class FundDetailMfcSignedColorPresenter
{
    public const string PositiveHex = "#FF3B42";

    public const string NegativeHex = "#00D66B";

    public const string NeutralHex = "#F0F0F0";

    public static string ResolveBrushHex(string? text, double parsedSignedValue)
    {
        if (string.IsNullOrWhiteSpace(text) || text.Contains("---", StringComparison.Ordinal))
        {
            return NeutralHex;
        }

        // The tolerance makes tiny values such as -0.00000005 neutral instead of negative.
        if (Math.Abs(parsedSignedValue) < 0.0000001)
        {
            return NeutralHex;
        }

        return parsedSignedValue > 0 ? PositiveHex : NegativeHex;
    }

    /// <summary>主表 / 附加表 MFC 标准列 gain 色 · 正红 #E07070 / 负绿 #6BCB77 / 零或 --- #A0A0A0。
    /// 与通用 <see cref="FundDetailMfcSignedColorPresenter.ResolveBrushHex"/>（#FF3B42 / #00D66B / #F0F0F0）区分。</summary>
    public static string ResolveTableCellBrushHex(string? cellText)
    {
        if (!TryParseSignedCell(cellText, out var value))
        {
            return "#FFA0A0A0";
        }

        if (value > 0)
        {
            return "#FFE07070";
        }

        if (value < 0)
        {
            return "#FF6BCB77";
        }

        // Exact zero, for example "0.00%", gets the same grey as unparseable text.
        return "#FFA0A0A0";
    }

    /// <summary>解析带符号数字 · 千分位 / % 后缀 · `---` → false。</summary>
    public static bool TryParseSignedCell(string? cellText, out double value)
    {
        value = 0;
        if (string.IsNullOrWhiteSpace(cellText))
        {
            return false;
        }

        var t = cellText.Trim();
        if (t.Contains("---", StringComparison.Ordinal))
        {
            return false;
        }

        // Commas and percent signs are removed anywhere in the text. "1,234.5%" parses as 1234.5,
        // and the percent is not divided by 100. A comma used as a decimal mark, as in "1,5",
        // becomes 15.
        t = t.Replace(",", string.Empty, StringComparison.Ordinal).Replace("%", string.Empty, StringComparison.Ordinal).Trim();
        if (t.Length == 0)
        {
            return false;
        }

        return double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }
}
