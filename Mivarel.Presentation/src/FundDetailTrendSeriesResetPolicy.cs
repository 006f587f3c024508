/*
 * Decides whether the in-memory trend series must be dropped when a new fund is bound, after
 * normalizing both codes. Blank text and '---' become empty, and text that starts with six digits
 * is cut to those digits.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 行情趋势：是否应在绑定新基金时清空内存中的折线序列（与 UI 解耦，便于单测）。
/// </summary>
public static class FundDetailTrendSeriesResetPolicy
{
    /// <summary>
    /// 当前趋势代码非空且与传入代码不一致时清空；历史序列下传入代码不是六位数字代码时保留。
    /// </summary>
    public static bool ShouldClearSeries(string? currentTrendFundCode, string? incomingDetailCode, bool historyBacked)
    {
        var current = Normalize(currentTrendFundCode);
        var incoming = Normalize(incomingDetailCode);
        // An empty current code never clears the series, and the comparison ignores case.
        if (string.IsNullOrEmpty(current) || string.Equals(current, incoming, StringComparison.OrdinalIgnoreCase))
            return false;

        // A history-backed series is kept when the incoming text does not normalize to exactly six
        // digits.
        if (historyBacked && !LooksLikeFundCode(incomingDetailCode))
            return false;

        return true;
    }

    internal static string Normalize(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
            return string.Empty;
        var text = value.Trim();
        if (string.Equals(text, "---", StringComparison.Ordinal))
            return string.Empty;

        int digits = 0;
        while (digits < text.Length && digits < 6 && char.IsDigit(text[digits]))
            digits++;

        // Example: '161725.OF' becomes '161725', while 'AB12' stays as it is.
        return digits == 6 ? text[..6] : text;
    }

    internal static bool LooksLikeFundCode(string? value)
    {
        var text = Normalize(value);
        if (text.Length != 6)
            return false;
        for (int i = 0; i < text.Length; i++)
        {
            if (!char.IsDigit(text[i]))
                return false;
        }

        return true;
    }
}
