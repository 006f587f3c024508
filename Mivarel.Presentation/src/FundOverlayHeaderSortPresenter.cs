/*
 * Holds the header sort state rules for the fund overlay table as pure functions over column id
 * and order strings. Toggle computes the next sort after a click. ResolveGlyph and
 * ResolveIconOpacity derive each header's icon and emphasis from the current sort, and every order
 * string is folded to "asc" or "desc" through NormalizeOrder.
 */
namespace Mivarel.Presentation;

/// <summary>
/// Fund overlay 表头排序状态机：点击切换列/方向，方向符号切换图标。
/// </summary>
public static class FundOverlayHeaderSortPresenter
{
    /// <summary>未激活排序列图标。</summary>
    public const string GlyphInactive = "\uE8CB";

    /// <summary>升序图标（向上）。</summary>
    public const string GlyphAsc = "\uE70E";

    /// <summary>降序图标（向下）。</summary>
    public const string GlyphDesc = "\uE70D";

    /// <summary>点击表头后的下一组 (column, order)：同列翻转方向，换列文本列升序、数字列降序。</summary>
    public static (string Column, string Order) Toggle(
        string? currentSortColumn,
        string? currentSortOrder,
        string? columnId,
        bool textLikeDefaultAsc)
    {
        // A blank column id leaves the sort unchanged, apart from normalizing the order.
        if (string.IsNullOrWhiteSpace(columnId))
        {
            return (currentSortColumn ?? string.Empty, NormalizeOrder(currentSortOrder));
        }

        var order = NormalizeOrder(currentSortOrder);
        // Column ids match case-insensitively. Clicking the active column flips its order, so
        // ("name","asc") becomes ("name","desc").
        if (string.Equals(currentSortColumn, columnId, StringComparison.OrdinalIgnoreCase))
        {
            return (columnId!, order == "asc" ? "desc" : "asc");
        }

        // Switching to a new column ignores the old order. A text-like column starts "asc" and any
        // other starts "desc".
        return (columnId!, textLikeDefaultAsc ? "asc" : "desc");
    }

    /// <summary>表头排序图标字形。</summary>
    public static string ResolveGlyph(string? activeSortColumn, string? activeSortOrder, string? columnId)
    {
        // A blank id, or one that is not the active column, gets the inactive glyph.
        if (string.IsNullOrWhiteSpace(columnId) ||
            !string.Equals(activeSortColumn, columnId, StringComparison.OrdinalIgnoreCase))
        {
            return GlyphInactive;
        }

        return NormalizeOrder(activeSortOrder) == "asc" ? GlyphAsc : GlyphDesc;
    }

    /// <summary>未激活列图标弱显，激活列常显。</summary>
    public static double ResolveIconOpacity(string? activeSortColumn, string? columnId)
    {
        // Returns 0.95 for the active column and 0.45 for every other column.
        return string.Equals(activeSortColumn, columnId, StringComparison.OrdinalIgnoreCase)
            ? 0.95
            : 0.45;
    }

    /// <summary>规范化为 asc/desc。</summary>
    public static string NormalizeOrder(string? order)
    {
        // Only "asc" in any casing stays ascending. Null, blank or any other text becomes "desc".
        return string.Equals(order, "asc", StringComparison.OrdinalIgnoreCase) ? "asc" : "desc";
    }

    /// <summary>是否升序。</summary>
    public static bool IsAscending(string? order)
    {
        return NormalizeOrder(order) == "asc";
    }

    /// <summary>文本列默认升序，其余（数值）默认降序。</summary>
    public static bool IsTextLikeColumn(string? columnId)
    {
        // Matching is exact and case-sensitive here, unlike the case-insensitive comparisons in
        // Toggle and ResolveGlyph.
        return columnId switch
        {
            "code" or "name" or "peer" or "company" or "manager" or "education"
                or "fundcode" or "fundname" or "strategy" => true,
            _ => false
        };
    }
}
