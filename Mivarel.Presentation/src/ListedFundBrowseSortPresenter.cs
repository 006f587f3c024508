/*
 * Header sort display and row ordering for the browse list. ToggleOrder cycles the order string.
 * ResolveGlyph and ResolveIconOpacity pick the header icon and its dimness from the active order.
 * SameRowOrder tells callers whether a new list actually reorders rows. SortByPremiumPct orders
 * rows by premium, keeps rows without a premium last, and resequences the result.
 */
namespace Mivarel.Presentation;

using Mivarel.Application.NavStore;

/// <summary>场内列表表头排序展示与行序逻辑。</summary>
public static class ListedFundBrowseSortPresenter
{
    /// <summary>
    /// Column key that identifies the premium column for sorting.
    /// </summary>
    public const string ColumnPremiumPct = "premiumPct";

    // WinUI FontIcons：未激活用单箭头占位，激活时显式 Up/Down。
    public const string GlyphInactive = "\uE8CB";
    public const string GlyphAsc = "\uE70E";
    public const string GlyphDesc = "\uE70D";

    /// <summary>
    /// An empty order starts at "desc". "desc" in any case flips to "asc", and anything else,
    /// including "asc", goes to "desc", so clicks alternate desc, asc, desc.
    /// </summary>
    public static string ToggleOrder(string currentOrder)
    {
        if (string.IsNullOrEmpty(currentOrder))
        {
            return "desc";
        }

        return string.Equals(currentOrder, "desc", StringComparison.OrdinalIgnoreCase)
            ? "asc"
            : "desc";
    }

    /// <summary>
    /// Any value other than "asc" (case-insensitive), including unrecognised strings, shows the
    /// descending glyph.
    /// </summary>
    public static string ResolveGlyph(string activeOrder)
    {
        if (string.IsNullOrEmpty(activeOrder))
        {
            return GlyphInactive;
        }

        return string.Equals(activeOrder, "asc", StringComparison.OrdinalIgnoreCase)
            ? GlyphAsc
            : GlyphDesc;
    }

    /// <summary>
    /// Inactive headers get a dimmer icon (0.45) than the active one (0.95).
    /// </summary>
    public static double ResolveIconOpacity(string activeOrder)
    {
        return string.IsNullOrEmpty(activeOrder) ? 0.45 : 0.95;
    }

    public static bool SameRowOrder(
        IReadOnlyList<ListedFundBrowseRow>? left,
        IReadOnlyList<ListedFundBrowseRow>? right)
    {
        // Also covers both lists being null.
        if (ReferenceEquals(left, right))
        {
            return true;
        }

        if (left == null || right == null || left.Count != right.Count)
        {
            return false;
        }

        for (var i = 0; i < left.Count; i++)
        {
            // Only codes are compared, position by position and case-insensitively; quote or
            // premium changes do not count as a reorder.
            if (!string.Equals(left[i].Code, right[i].Code, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
        }

        return true;
    }

    public static IReadOnlyList<ListedFundBrowseRow> SortByPremiumPct(
        IReadOnlyList<ListedFundBrowseRow>? rows,
        bool descending)
    {
        if (rows == null || rows.Count == 0)
        {
            return Array.Empty<ListedFundBrowseRow>();
        }

        // HasPremium sorts ascending in both directions, so null premiums stay last. For example,
        // premiums [1.2, null, -0.5] sorted descending give [1.2, -0.5, null]. OrderBy is stable,
        // so null rows keep their incoming order.
        var ordered = descending
            ? rows.OrderBy(HasPremium).ThenByDescending(PremiumSortKey)
            : rows.OrderBy(HasPremium).ThenBy(PremiumSortKey);

        // The ordered list is passed to ListedFundBrowseCategoryPresenter.ResequenceRows, and its
        // result is returned.
        return ListedFundBrowseCategoryPresenter.ResequenceRows(ordered.ToList());
    }

    private static int HasPremium(ListedFundBrowseRow row) => row.PremiumPct == null ? 1 : 0;

    private static decimal PremiumSortKey(ListedFundBrowseRow row) => row.PremiumPct ?? 0m;

    private static string NormalizeOrder(string order)
    {
        return string.Equals(order, "asc", StringComparison.OrdinalIgnoreCase) ? "asc" : "desc";
    }
}
