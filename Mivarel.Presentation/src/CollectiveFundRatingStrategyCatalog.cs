/*
 * Maps broker rating strategy TypeIDs to F013 labels and checks whether a label is filterable.
 * FilterOptions drives both checks; TypeOrder only fixes display order.
 */
namespace Mivarel.Presentation;

/// <summary>券商评级筛选 F013「策略类型」口径契约（TypeID 801–806）。</summary>
public static class CollectiveFundRatingStrategyCatalog
{
    /// <summary>与网站下拉一致的显示顺序；「其他」仅展示未注册 TypeID。</summary>
    public static readonly IReadOnlyList<string> TypeOrder =
    [
        "股票型",
        "混合型",
        "债券型",
        "FOF",
        "QDII",
        "QDLP",
        "货币型",
        "其他",
    ];

    /// <summary>五档评估约束的策略类型筛选（不含 QDLP/货币）。</summary>
    public static readonly IReadOnlyList<(string Label, int TypeId)> FilterOptions =
    [
        ("股票型", 801),
        ("混合型", 802),
        ("债券型", 803),
        ("FOF", 805),
        ("QDII", 806),
    ];

    /// <summary>
    /// Built from FilterOptions, so only 801, 802, 803, 805 and 806 resolve. A duplicate TypeId
    /// would throw when the type initializes.
    /// </summary>
    private static readonly IReadOnlyDictionary<int, string> LabelByStrategyTypeId =
        FilterOptions.ToDictionary(static pair => pair.TypeId, static pair => pair.Label);

    public static bool IsRatingEligibleF013(string? f013)
    {
        // Trims and then compares ordinally, so " 股票型 " is eligible, while "QDLP", "其他" and null
        // are not.
        var label = (f013 ?? string.Empty).Trim();
        return FilterOptions.Any(pair => string.Equals(pair.Label, label, StringComparison.Ordinal));
    }

    /// <summary>TypeID 801–806 → F013 展示名；其他 TypeID → 空串（「其他」）。</summary>
    public static string ResolveLabel(int? strategyTypeId)
    {
        if (strategyTypeId is { } id && LabelByStrategyTypeId.TryGetValue(id, out var label))
        {
            return label;
        }

        return string.Empty;
    }
}
