/*
 * Holds stateless helpers for the fund report screens. They map display columns to backend sort
 * fields and cycle the sort order, build color indexes, display text and duplicate checks for the
 * fund select dialog, and format a keypad diagnostic line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>键盘列排序：api 排序口径、升降切换、状态字形。</summary>
public static class FundSeasonReportSortPresenter
{
    public const string GlyphInactive = "\uE8CB";

    public const string GlyphAsc = "\uE70E";

    public const string GlyphDesc = "\uE70D";

    /// <summary>显示列 id → 后端排序字段；与 InvestmentReportApi.AllowedSortColumns 对齐。</summary>
    public static string ResolveApiSort(string columnId) => columnId switch
    {
        "fundcode" => "fundcode",
        "stockcode" => "stockcode",
        "stock" => "stockPct",
        "bond" => "bondPct",
        "cash" => "cashPct",
        "other" => "otherPct",
        "warrant" => "warrantPct",
        "top1Pct" => "top1Pct",
        "top2Pct" => "top2Pct",
        "fundCount" => "fundCount",
        "weightSum" => "weightSum",
        _ => string.Empty,
    };

    /// <summary>
    /// Column ids match case-sensitively, so "Stock" is not sortable while "stock" is.
    /// </summary>
    public static bool IsSortable(string columnId) => !string.IsNullOrEmpty(ResolveApiSort(columnId));

    public static (string Sort, string Order) Toggle(string currentSort, string currentOrder, string columnId)
    {
        var apiSort = ResolveApiSort(columnId);
        // Clicking an unsortable column keeps the current sort and only normalizes a null sort to
        // empty and the order to asc or desc.
        if (string.IsNullOrEmpty(apiSort))
            return (currentSort ?? string.Empty, NormalizeOrder(currentOrder));

        var normOrder = NormalizeOrder(currentOrder);
        // Clicking the active column flips its order. The match ignores case, so a current sort of
        // "STOCKPCT" still matches "stockPct".
        if (string.Equals(currentSort, apiSort, StringComparison.OrdinalIgnoreCase))
            return (apiSort, normOrder == "asc" ? "desc" : "asc");

        // A newly chosen column starts ascending for the two code columns and descending for
        // numeric ones. For example, clicking "bond" while sorted by fundcode yields (bondPct,
        // desc).
        var textPrimary = apiSort is "fundcode" or "stockcode";
        return (apiSort, textPrimary ? "asc" : "desc");
    }

    public static string ResolveGlyph(string activeSort, string activeOrder, string columnId)
    {
        var apiSort = ResolveApiSort(columnId);
        // Unsortable columns, and sortable columns that are not the active sort, show the inactive
        // glyph.
        if (string.IsNullOrEmpty(apiSort) || !string.Equals(activeSort, apiSort, StringComparison.OrdinalIgnoreCase))
            return GlyphInactive;

        return NormalizeOrder(activeOrder) == "asc" ? GlyphAsc : GlyphDesc;
    }

    /// <summary>
    /// Anything other than a case-insensitive "asc", including null or empty, becomes desc.
    /// </summary>
    public static string NormalizeOrder(string order)
        => string.Equals(order, "asc", StringComparison.OrdinalIgnoreCase) ? "asc" : "desc";
}

/// <summary>多基金对比选择对话框纯逻辑（色位循环 / 展示文案 / 去重判定）。</summary>
public static class FundSelectDialogLogicPresenter
{
    /// <summary>与 16 色停泊区对齐：0-based ordinal → 1-based ColorIndex。</summary>
    public static int ColorIndexFromOrdinal(int zeroBasedOrdinal) => zeroBasedOrdinal + 1;

    public static IReadOnlyList<int> BuildColorIndexes(int count)
    {
        // A zero or negative count gives an empty list. Otherwise ordinals map to 1 through count,
        // so count 3 gives [1, 2, 3].
        if (count <= 0) return Array.Empty<int>();

        var indexes = new int[count];
        for (var i = 0; i < count; i++)
            indexes[i] = ColorIndexFromOrdinal(i);

        return indexes;
    }

    /// <summary>
    /// Joins code and name with two spaces. A null part concatenates as empty.
    /// </summary>
    public static string FormatDisplayText(string fundCode, string fundName)
        => fundCode + "  " + fundName;

    /// <summary>
    /// Codes match ignoring case. When duplicate codes are allowed, the kinds must also match, so
    /// the same code with a different kind counts as a separate selection.
    /// </summary>
    public static bool IsSameSelection(
        string itemCode,
        string selectedCode,
        int itemKind,
        int selectedKind,
        bool allowDuplicateCode)
        => string.Equals(itemCode, selectedCode, StringComparison.OrdinalIgnoreCase)
           && (!allowDuplicateCode || itemKind == selectedKind);
}

/// <summary>数字键盘诊断行。</summary>
public static class FundSelectKeypadDiagLogPresenter
{
    /// <summary>Refresh 前后侧栏结果张数与总命中数 — 无 MIVAREL 内容为病根码，不靠「待录入」标题区分。</summary>
    public static string BuildRefreshLog(string diag)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"refresh {diag}");
}
