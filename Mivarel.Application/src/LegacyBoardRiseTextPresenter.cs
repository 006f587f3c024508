/*
 * Decides whether board text reads as a rise; only trimmed text starting with a minus counts as a
 * fall, and blank text counts as a rise.
 */
namespace Mivarel.Application;

/// <summary>主榜 / 历史表「阳」色（红）语义：非下跌为阳；下跌为负收益展示。</summary>
public static class LegacyBoardRiseTextPresenter
{
    public static bool IsRiseUpText(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return true;
        }

        var t = value.Trim();
        // Needed because both placeholders start with a minus.
        if (t == "---" || t == "--")
        {
            return true;
        }

        // 以 "-" 开头 → 负收益 → 阴；其余一律阳（含缺失的 ---、--）。
        return !t.StartsWith("-", StringComparison.Ordinal);
    }
}
