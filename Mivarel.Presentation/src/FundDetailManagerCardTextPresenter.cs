/*
 * Turns manager-card data into display strings for a manager list. MatchesHighlight decides
 * whether a card matches the current highlight key. The two builders produce a headline and a
 * single meta line. Both builders treat null, whitespace and the literal "---" as missing, so
 * placeholders never appear inside the joined output.
 */
using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>
/// 评估结论「经理列表」卡片文案：命中高亮、任职头行、性别 / 学历副行。
/// 命中匹配仅 <see cref="FundDetailBottomInfoManagerCard.MgrUidText"/> 与经理姓名。
/// </summary>
public static class FundDetailManagerCardTextPresenter
{
    /// <summary>成员经理卡片是否命中当前高亮键（须完全一致 · 无命中无高亮）。</summary>
    public static bool MatchesHighlight(string? highlightKey, FundDetailBottomInfoManagerCard card)
    {
        // A null or blank key highlights no card at all, not even cards whose UID or name is
        // blank.
        if (string.IsNullOrWhiteSpace(highlightKey))
        {
            return false;
        }

        // The key is trimmed once and compared case-insensitively, so " ab12 " matches a UID text
        // of "AB12". The UID is tried first, and a blank UID falls through to the name comparison.
        var key = highlightKey.Trim();
        if (!string.IsNullOrWhiteSpace(card.MgrUidText) &&
            string.Equals(card.MgrUidText.Trim(), key, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        return string.Equals(card.Name.Trim(), key, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>卡片标题行副文本：任职星级 · 同类分位（带前缀）· 均缺省时为空。</summary>
    public static string BuildTenureHeadline(string? tenureStarText, string? tenurePeerText)
    {
        var parts = new List<string>();
        if (!string.IsNullOrWhiteSpace(tenureStarText) && tenureStarText != "---")
        {
            parts.Add(tenureStarText.Trim());
        }

        if (!string.IsNullOrWhiteSpace(tenurePeerText) && tenurePeerText != "---")
        {
            // The peer text is passed through FormatPeerPrefix before joining, so it appears with
            // its prefix rather than raw.
            parts.Add(FundDetailManagerCardTextCopyPresenter.FormatPeerPrefix(tenurePeerText.Trim()));
        }

        // A star "4★" plus a peer text gives "4★ · " followed by the prefixed peer text. If
        // neither is present the result is an empty string, not "---".
        return parts.Count == 0 ? string.Empty : string.Join(" · ", parts);
    }

    /// <summary>副标题合并 · 单条 <c>男 / 本科</c> · 避免两行灰字过多。</summary>
    public static string BuildMetaText(string? genderText, string? educationText)
    {
        var hasGender = !string.IsNullOrWhiteSpace(genderText) && genderText != "---";
        var hasEdu = !string.IsNullOrWhiteSpace(educationText) && educationText != "---";
        if (hasGender && hasEdu)
        {
            return $"{genderText!.Trim()} / {educationText!.Trim()}";
        }

        if (hasGender)
        {
            return genderText!.Trim();
        }

        // Unlike BuildTenureHeadline, this returns "---" when both parts are missing. ("男", null)
        // gives "男", and ("男", "本科") gives "男 / 本科".
        return hasEdu ? educationText!.Trim() : "---";
    }
}
