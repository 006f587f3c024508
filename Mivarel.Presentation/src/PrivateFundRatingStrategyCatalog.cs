/*
 * Decides whether a fund rating row belongs to a sidebar strategy label. A blank label matches
 * every row. Otherwise the row's strategy type ID is checked against the label's ID set first,
 * then its trimmed name is checked against the label's aliases, or against the label itself when
 * it has no aliases. "现金管理", "海外基金" and "其他策略" have no ID entry, so rows reach them only by name.
 */
using System;

using System.Collections.Generic;
using System.Linq;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>
/// 私募 Rating 策略标签目录：按多值策略类型 ID 匹配，未命中时按名称别名匹配。
/// </summary>
public static class PrivateFundRatingStrategyCatalog
{
    /// <summary>侧栏主策略下拉固定顺序。</summary>
    public static readonly IReadOnlyList<string> DisplayOrder =
    [
        "股票策略", "事件驱动", "债券策略", "宏观策略", "管理期货",
        "组合基金", "现金管理", "海外基金", "复合策略", "相对价值策略", "其他策略"
    ];

    /// <summary>主策略标签对应的 <c>strategytype.strategytypeid</c>。</summary>
    private static readonly IReadOnlyDictionary<string, int[]> StrategyTypeIdsByLabel =
        new Dictionary<string, int[]>(StringComparer.Ordinal)
        {
            ["股票策略"] = new[] { 901 },
            ["事件驱动"] = new[] { 909 },
            ["债券策略"] = new[] { 903 },
            ["宏观策略"] = new[] { 907 },
            ["管理期货"] = new[] { 904 },
            ["组合基金"] = new[] { 905 },
            ["复合策略"] = new[] { 902 },
            ["相对价值策略"] = new[] { 906, 908 },
        };

    /// <summary>ID 均未命中时兜底；覆盖源数据名称变体。</summary>
    private static readonly IReadOnlyDictionary<string, string[]> NameAliasesByLabel =
        new Dictionary<string, string[]>(StringComparer.Ordinal)
        {
            ["组合基金"] = new[] { "组合基金", "组合基金策略" },
            ["复合策略"] = new[] { "复合策略", "多策略" },
            ["相对价值策略"] = new[] { "相对价值策略", "股票市场中性", "套利策略" },
            ["现金管理"] = new[] { "现金管理", "货币市场策略" },
            ["海外基金"] = new[] { "海外基金" },
            ["其他策略"] = new[] { "其他策略", "其他" },
        };

    public static bool Matches(FundRatingRow row, string label)
    {
        if (string.IsNullOrWhiteSpace(label))
        {
            return true;
        }

        var trimmed = label.Trim();
        // For example, label "相对价值策略" accepts a row with StrategyTypeId 908. A null or unlisted ID
        // is not a rejection: the row falls through to the name check.
        if (StrategyTypeIdsByLabel.TryGetValue(trimmed, out var ids) &&
            row.StrategyTypeId is { } id &&
            ids.Contains(id))
        {
            return true;
        }

        // A null name counts as empty. A row with no ID hit and no name is therefore excluded.
        var name = (row.StrategyTypeName ?? string.Empty).Trim();
        if (name.Length == 0)
        {
            return false;
        }

        if (NameAliasesByLabel.TryGetValue(trimmed, out var aliases))
        {
            return aliases.Any(alias => string.Equals(name, alias, StringComparison.Ordinal));
        }

        // Labels without an alias entry, such as "股票策略", need an exact ordinal match: name "股票策略"
        // matches, "股票" does not.
        return string.Equals(name, trimmed, StringComparison.Ordinal);
    }
}
