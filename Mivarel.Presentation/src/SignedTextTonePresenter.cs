using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 带符号涨跌文案 → 着色（单一真理源）。
///
/// 规则：
/// - 裸 <see cref="decimal"/>：正 → 涨；负 → 跌；其它（含 0、null）→ 中性。
/// - 文本：空白 / "---" 占位 → 中性（没有内容绝不着色）。
/// - 文本：去掉尾部 <c>%</c>、把减号 <c>−</c> 换成 <c>-</c> 后按不变区域性解析：
///   正 → 涨；负 → 跌；解析不出来 / 等于 0 → 中性。
/// </summary>
public static class SignedTextTonePresenter
{
    public static AccountOverviewValueTone Resolve(decimal? value)
    {
        if (value is null)
            return AccountOverviewValueTone.Neutral;

        if (value > 0m) return AccountOverviewValueTone.Up;
        if (value < 0m) return AccountOverviewValueTone.Down;
        return AccountOverviewValueTone.Neutral;
    }

    public static AccountOverviewValueTone Resolve(string? text)
    {
        // "---" is the empty-data placeholder and must never get a colour.
        if (string.IsNullOrWhiteSpace(text) || text == "---")
            return AccountOverviewValueTone.Neutral;

        // Trim runs before TrimEnd so "5% " still loses its percent; the Unicode minus becomes
        // ASCII so "−1.2%" reads as −1.2.
        var normalized = text.Trim().TrimEnd('%').Replace('−', '-');
        // NumberStyles.Number allows thousands separators and a leading sign, so "+1,234.5" parses
        // as Up.
        if (!decimal.TryParse(normalized, NumberStyles.Number, CultureInfo.InvariantCulture, out var value))
            return AccountOverviewValueTone.Neutral;

        if (value > 0m) return AccountOverviewValueTone.Up;
        if (value < 0m) return AccountOverviewValueTone.Down;
        return AccountOverviewValueTone.Neutral;
    }
}
