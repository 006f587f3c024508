using Mivarel.Application;

namespace Mivarel.Presentation;

/// <summary>
/// Maps toolbar labels to <c>Segoe MDL2 Assets</c> PUA glyphs (U+E000–U+F8FF)
/// or to markers for shell-drawn geometry paths.
/// 工具条按钮的 <c>Segoe MDL2 Assets</c> 字形映射。
/// </summary>
public static class MainChromeToolbarIconPresenter
{
    /// <summary>
    /// Stable marker used by shell chrome to draw the original compare-balance glyph.
    /// </summary>
    public const string CompareUsesPathIcon =
        "__path_compare_balance__";

    /// <summary>
    /// Stable marker used by shell chrome to draw the Smart Pick strategy glyph.
    /// </summary>
    public const string SmartPickUsesPathIcon =
        "__path_smart_pick__";

    /// <summary>
    /// Stable marker used by shell chrome to draw the fund valuation spark glyph.
    /// </summary>
    public const string GuZhiUsesPathIcon =
        "__path_guzhi_spark__";

    /// <summary>
    /// Stable marker used by shell chrome to draw the exchange-listed market glyph.
    /// </summary>
    public const string ListedUsesPathIcon =
        "__path_listed_exchange__";

    /// <summary>
    /// Resolves a toolbar label to its <c>Segoe MDL2 Assets</c> glyph.
    /// </summary>
    /// <param name="label">Toolbar button label.</param>
    /// <returns>
    /// Segoe MDL2 Assets PUA glyph, or <see cref="CompareUsesPathIcon"/>,
    /// <see cref="SmartPickUsesPathIcon"/>,
    /// <see cref="GuZhiUsesPathIcon"/>, or
    /// <see cref="ListedUsesPathIcon"/> for labels that use an original
    /// geometry path.
    /// </returns>
    public static string ResolveGlyph(string label)
    {
        // Null becomes empty and whitespace is trimmed, so a null or blank label falls through to
        // the default glyph.
        string key = (label ?? string.Empty).Trim();
        // Keys are literal Chinese labels, not the localized copy. A translated label matches none
        // of them and gets the default glyph, while the Uses*Path checks below do match translated
        // labels. Path markers start and end with double underscores, so they can't be confused
        // with a one-character glyph. The shell has to check for them before rendering the result
        // as font text.
        return key switch
        {
            "净值" => "\uE9D9",
            "场内" => ListedUsesPathIcon,
            "指数" => "\uE9E9",
            "账户" => "\uE77B",
            "估值" => GuZhiUsesPathIcon,
            "季报" => "\uE9F9",
            "测评" => "\uE734",
            "评级" => "\uE7C1",
            "经理" => "\uE716",
            "公司" => "\uEC06",
            "智选" => SmartPickUsesPathIcon,
            "组合" => "\uE9D2",
            "定投" => "\uE8EF",
            "比较" => CompareUsesPathIcon, // original compare-balance geometry
            "研报" => "\uE7BC",
            "公告" => "\uE8BD",
            "重仓" => "\uE82D",
            "重仓股" => "\uE82D",
            "设置" => "\uE713",
            _ => "\uE8B7",
        };
    }

    /// <summary>
    /// True when the shell should paint its own compare-balance path.
    /// </summary>
    /// <param name="label">Localized toolbar button label.</param>
    /// <returns>True for the 比较 toolbar slot.</returns>
    public static bool UsesCompareBalancePath(string label)
    {
        // Ordinal comparison against the current localized Compare copy, so the check follows the
        // active language. Labels are trimmed the same way as in ResolveGlyph.
        return string.Equals(
            (label ?? string.Empty).Trim(),
            MainChromeToolbarIconCopyPresenter.Compare,
            System.StringComparison.Ordinal);
    }

    /// <summary>
    /// True when the shell should paint its own Smart Pick claw path.
    /// </summary>
    /// <param name="label">Localized toolbar button label.</param>
    /// <returns>True for the 智选 toolbar slot.</returns>
    public static bool UsesSmartPickPath(string label)
    {
        // Matches the localized Smart Pick copy exactly after trimming. A case or width variant
        // does not match.
        return string.Equals(
            (label ?? string.Empty).Trim(),
            MainChromeToolbarIconCopyPresenter.SmartPick,
            System.StringComparison.Ordinal);
    }

    /// <summary>
    /// True when the shell should paint its own fund-valuation spark path.
    /// </summary>
    /// <param name="label">Localized toolbar button label.</param>
    /// <returns>True for the 估值 toolbar slot.</returns>
    public static bool UsesGuZhiSparkPath(string label)
    {
        // Compares against the localized valuation copy. With the Chinese fallback, this agrees
        // with the GuZhiUsesPathIcon entry in ResolveGlyph.
        return string.Equals(
            (label ?? string.Empty).Trim(),
            MainChromeToolbarIconCopyPresenter.GuZhi,
            System.StringComparison.Ordinal);
    }

    /// <summary>
    /// True when the shell should paint its own exchange-listed market path.
    /// </summary>
    /// <param name="label">Localized toolbar button label.</param>
    /// <returns>True for the 场内 toolbar slot.</returns>
    public static bool UsesListedExchangePath(string label)
    {
        // Compares against the localized Listed copy. With the Chinese fallback, this agrees with
        // the ListedUsesPathIcon entry in ResolveGlyph.
        return string.Equals(
            (label ?? string.Empty).Trim(),
            MainChromeToolbarIconCopyPresenter.Listed,
            System.StringComparison.Ordinal);
    }
}
