/*
 * Turns a FundTagSnapshot into at most five trimmed display labels for the fund detail tag strip.
 * BuildLabels offers candidates in a fixed priority order: ClassL1, shell, product-form tags,
 * themes and theme-layer tags, index name, ClassL2, commodity, then the remaining tags. Every
 * candidate passes through TryAddDisplay, which applies the cap and drops placeholders, generic
 * fund type or style names, fund and index codes, digit strings, lowercase or underscore codes and
 * duplicates. Because the first five survivors win, moving a call in BuildLabels changes which
 * labels appear.
 */
using System.Text.RegularExpressions;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>
/// 基金详情分析走势标签（产品形态 / 场外场内 / 跟踪指数 / 指数分类与板块 / 黄金等）→ 窗口条展示文案。
/// </summary>
public static class FundDetailTrendTagPresenter
{
    /// <summary>
    /// Upper bound checked first in TryAddDisplay, so once it is reached every later source in
    /// BuildLabels is ignored.
    /// </summary>
    public const int MaxLabels = 5;

    /// <summary>
    /// Matches a whole lowercase ASCII word that starts with a letter, such as "onsite" or "gold2".
    /// Text with uppercase letters, CJK characters or hyphens does not match.
    /// </summary>
    private static readonly Regex AsciiSlugRegex = new(@"^[a-z][a-z0-9_]*$", RegexOptions.CultureInvariant | RegexOptions.Compiled);

    /// <summary>
    /// The lookup ignores case and uses the trimmed shell. These codes contain underscores, so
    /// without this mapping TryAddShell would drop them as machine codes.
    /// </summary>
    private static readonly Dictionary<string, string> ShellDisplayMap = new(StringComparer.OrdinalIgnoreCase)
    {
        ["onsite_mivarel"] = "场内ETF",
        ["onsite_lof"] = "场内LOF",
        ["mivarel_feeder"] = "ETF联接",
    };

    /// <summary>
    /// Matched ignoring case, so "NULL" and "none" are rejected as well.
    /// </summary>
    private static readonly HashSet<string> PlaceholderLabels = new(StringComparer.OrdinalIgnoreCase)
    {
        "其他",
        "其它",
        "未知",
        "未分类",
        "None",
        "null",
    };

    /// <summary>
    /// Exact-case match; any value ending in 配置型 is also rejected by a separate suffix check in
    /// IsOutOfScopeLabel.
    /// </summary>
    private static readonly HashSet<string> BlockedLocalTypeOrStyle = new(StringComparer.Ordinal)
    {
        "股票型",
        "混合型",
        "债券型",
        "货币型",
        "净值货币型",
        "QDII",
        "FOF",
        "Reits",
        "另类投资",
        "保本型",
        "成长型",
        "价值型",
        "平衡型",
        "收益型",
        "指数型",
        "大盘成长",
        "大盘价值",
        "大盘平衡",
        "中盘成长",
        "中盘价值",
        "中盘平衡",
        "小盘成长",
        "小盘价值",
        "小盘平衡",
        "标准混合型",
        "灵活配置型",
        "稳健配置型",
        "保守配置型",
        "激进配置型",
    };

    /// <summary>
    /// A null snapshot yields an empty list. Otherwise the sources are visited in the order of the
    /// calls below, and each label is trimmed and unique. Example: with shell "onsite_lof", the
    /// shell adds 场内LOF; a later tag titled "商品LOF" normalizes to "LOF" and is then skipped.
    /// </summary>
    public static IReadOnlyList<string> BuildLabels(
        FundTagSnapshot snapshot,
        string investTypeText,
        string investStyleText,
        string? resolvedIndexName = null)
    {
        var labels = new List<string>(MaxLabels);
        if (snapshot is null)
        {
            return labels;
        }

        TryAddDisplay(labels, snapshot.ClassL1, snapshot);
        TryAddShell(labels, snapshot.Shell, snapshot);
        AddProductFormTags(labels, snapshot);
        AddThemeSectorLabels(labels, snapshot);
        // A non-blank resolvedIndexName takes precedence over the snapshot's own IndexName. Either
        // value is trimmed before use.
        var indexName = FirstNonEmpty(resolvedIndexName, snapshot.IndexName);
        TryAddDisplay(labels, indexName, snapshot);
        if (!IsIndexOrFundCode(snapshot.ClassL2, snapshot))
        {
            TryAddDisplay(labels, snapshot.ClassL2, snapshot);
        }

        TryAddDisplay(labels, snapshot.Commodity, snapshot);

        // Product-form and theme-layer tags were already offered earlier, so this pass only
        // handles the other tags. Their titles still go through the LOF normalization.
        if (snapshot.Tags is not null)
        {
            foreach (var tag in snapshot.Tags)
            {
                if (IsProductFormTag(tag) || IsThemeLayerTag(tag))
                {
                    continue;
                }

                TryAddDisplay(labels, NormalizeProductFormTitle(tag.Title), snapshot);
            }
        }

        return labels;
    }

    /// <summary>
    /// Offers only LOF and mechanism-layer MIVAREL tags, in tag order. This runs before themes, so
    /// these tags take earlier slots under the cap.
    /// </summary>
    private static void AddProductFormTags(List<string> labels, FundTagSnapshot snapshot)
    {
        if (snapshot.Tags is null)
        {
            return;
        }

        foreach (var tag in snapshot.Tags)
        {
            if (!IsProductFormTag(tag))
            {
                continue;
            }

            TryAddDisplay(labels, NormalizeProductFormTitle(tag.Title), snapshot);
        }
    }

    /// <summary>
    /// Plain theme strings come first, followed by tags whose layer is "theme". Titles are
    /// normalized the same way as product-form titles.
    /// </summary>
    private static void AddThemeSectorLabels(List<string> labels, FundTagSnapshot snapshot)
    {
        if (snapshot.Themes is not null)
        {
            foreach (var theme in snapshot.Themes)
            {
                TryAddDisplay(labels, theme, snapshot);
            }
        }

        if (snapshot.Tags is null)
        {
            return;
        }

        foreach (var tag in snapshot.Tags)
        {
            if (!IsThemeLayerTag(tag))
            {
                continue;
            }

            TryAddDisplay(labels, NormalizeProductFormTitle(tag.Title), snapshot);
        }
    }

    /// <summary>
    /// Any tag whose code or title mentions LOF counts as product form. MIVAREL mentions count only on
    /// the "mechanism" layer, so an MIVAREL tag on another layer falls through to the general tag pass.
    /// </summary>
    private static bool IsProductFormTag(FundTagItem tag)
    {
        var code = tag.Code ?? string.Empty;
        var title = tag.Title ?? string.Empty;
        if (ContainsIgnoreCase(code, "lof") || ContainsIgnoreCase(title, "LOF"))
        {
            return true;
        }

        if (!ContainsIgnoreCase(code, "mivarel") && !ContainsIgnoreCase(title, "MIVAREL"))
        {
            return false;
        }

        return string.Equals(tag.Layer, "mechanism", StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsThemeLayerTag(FundTagItem tag)
    {
        return string.Equals(tag.Layer, "theme", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Short LOF titles without MIVAREL collapse to "LOF", e.g. "商品LOF" or "LOF基金" become "LOF". Titles
    /// longer than 8 chars or also mentioning MIVAREL stay as is.
    /// </summary>
    private static string? NormalizeProductFormTitle(string? title)
    {
        // Blank or null titles are returned unchanged, and TryAddDisplay then drops them.
        if (string.IsNullOrWhiteSpace(title))
        {
            return title;
        }

        var trimmed = title.Trim();
        if (string.Equals(trimmed, "LOF基金", StringComparison.Ordinal)
            || string.Equals(trimmed, "商品LOF", StringComparison.Ordinal)
            || (ContainsIgnoreCase(trimmed, "LOF") && trimmed.Length <= 8 && !ContainsIgnoreCase(trimmed, "MIVAREL")))
        {
            return "LOF";
        }

        return trimmed;
    }

    /// <summary>
    /// A mapped shell is offered as its display text. An unmapped shell that looks like a machine
    /// code is dropped. Any other shell is offered trimmed. All three paths still go through
    /// TryAddDisplay, so the cap and duplicate checks apply.
    /// </summary>
    private static void TryAddShell(List<string> labels, string? shell, FundTagSnapshot snapshot)
    {
        if (string.IsNullOrWhiteSpace(shell))
        {
            return;
        }

        var trimmed = shell.Trim();
        if (ShellDisplayMap.TryGetValue(trimmed, out var display))
        {
            TryAddDisplay(labels, display, snapshot);
            return;
        }

        if (LooksLikeMachineCode(trimmed))
        {
            return;
        }

        TryAddDisplay(labels, trimmed, snapshot);
    }

    /// <summary>
    /// The gates run in order: cap, blank, dash placeholders, out-of-scope names, fund or index
    /// codes and digit strings, machine codes, LOF shadowing, then duplicates. A value that
    /// survives all of them is appended trimmed.
    /// </summary>
    private static void TryAddDisplay(List<string> labels, string? value, FundTagSnapshot snapshot)
    {
        if (labels.Count >= MaxLabels)
        {
            return;
        }

        if (string.IsNullOrWhiteSpace(value))
        {
            return;
        }

        var trimmed = value.Trim();
        if (trimmed is "---" or "-")
        {
            return;
        }

        if (IsOutOfScopeLabel(trimmed) || IsBlockedCode(trimmed, snapshot) || LooksLikeMachineCode(trimmed))
        {
            return;
        }

        // A bare "LOF" is skipped when 场内LOF is already present, because that label already says
        // LOF.
        if (string.Equals(trimmed, "LOF", StringComparison.Ordinal)
            && labels.Exists(x => string.Equals(x, "场内LOF", StringComparison.Ordinal)))
        {
            return;
        }

        // Comparison is ordinal, so labels that differ only in case are both kept.
        foreach (var existing in labels)
        {
            if (string.Equals(existing, trimmed, StringComparison.Ordinal))
            {
                return;
            }
        }

        labels.Add(trimmed);
    }

    /// <summary>
    /// Public, so callers can apply the same filter elsewhere. Any name ending in 配置型 is rejected
    /// even if it is not in the list, for example "动态配置型".
    /// </summary>
    public static bool IsOutOfScopeLabel(string value)
    {
        if (PlaceholderLabels.Contains(value))
        {
            return true;
        }

        if (BlockedLocalTypeOrStyle.Contains(value))
        {
            return true;
        }

        if (value.EndsWith("配置型", StringComparison.Ordinal))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The fund code is compared trimmed and ignoring case. After that, the index-code and
    /// all-digits checks apply.
    /// </summary>
    private static bool IsBlockedCode(string value, FundTagSnapshot snapshot)
    {
        if (snapshot is null)
        {
            return false;
        }

        if (!string.IsNullOrWhiteSpace(snapshot.FundCode)
            && string.Equals(value, snapshot.FundCode.Trim(), StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        return IsIndexOrFundCode(value, snapshot);
    }

    /// <summary>
    /// Rejects the trimmed value if it equals the snapshot's IndexCode ignoring case, or if it is
    /// made only of digits. For example, "000300" is rejected even when no index code is set.
    /// </summary>
    private static bool IsIndexOrFundCode(string value, FundTagSnapshot snapshot)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return false;
        }

        var trimmed = value.Trim();
        if (!string.IsNullOrWhiteSpace(snapshot.IndexCode)
            && string.Equals(trimmed, snapshot.IndexCode.Trim(), StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        return IsAllDigits(trimmed);
    }

    /// <summary>
    /// Anything with an underscore, or an all-lowercase ASCII slug such as "mivarel", counts as an
    /// internal code. Uppercase "MIVAREL" or "LOF" is not matched.
    /// </summary>
    private static bool LooksLikeMachineCode(string value)
    {
        if (value.IndexOf('_') >= 0)
        {
            return true;
        }

        return AsciiSlugRegex.IsMatch(value);
    }

    private static bool IsAllDigits(string value)
    {
        // An empty string is not treated as a digit code.
        if (value.Length == 0)
        {
            return false;
        }

        foreach (var ch in value)
        {
            // char.IsDigit accepts any Unicode decimal digit, so full-width digits also count.
            if (!char.IsDigit(ch))
            {
                return false;
            }
        }

        return true;
    }

    private static bool ContainsIgnoreCase(string source, string value)
    {
        return source.Contains(value, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Returns the first non-blank argument trimmed, or null if both are blank.
    /// </summary>
    private static string? FirstNonEmpty(string? a, string? b)
    {
        if (!string.IsNullOrWhiteSpace(a))
        {
            return a.Trim();
        }

        if (!string.IsNullOrWhiteSpace(b))
        {
            return b.Trim();
        }

        return null;
    }
}
