/*
 * Holds a fixed catalogue of smart-pick filter tags in three groups, plus per-group "all" marker
 * ids that are not tag definitions themselves. Each definition carries one criterion: a strategy
 * type id, an exact main-type string or a product kind. Id lookups scan AllTags, which joins the
 * three lists in order, and return the first match. Group resolution checks the markers separately
 * because they are absent from AllTags.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivarel.Presentation;

/// <summary>
/// In every catalogue entry exactly one of StrategyTypeId, ProductKind or MainTypeExact is set, and
/// the other two stay null.
/// </summary>
public sealed record FundSmartPickTagDefinition(
    string Id,
    string Label,
    FundSmartPickTagGroup Group,
    int? StrategyTypeId = null,
    FundSmartPickProductKind? ProductKind = null,
    string? MainTypeExact = null);

public static class FundSmartPickTagCatalog
{
    /// <summary>
    /// None of these marker ids appears in AllTags, so TryGetById returns false for them.
    /// </summary>
    public const string StrategyAllTagId = "strategy-all";
    public const string MainTypeAllTagId = "maintype-all";
    public const string ExtraAllTagId = "extra-all";
    /// <summary>兼容旧调用；等同 <see cref="MainTypeAllTagId"/>。</summary>
    public const string ProductAllTagId = MainTypeAllTagId;

    /// <summary>
    /// Each strategy tag maps to a numeric strategy type id rather than to a name test.
    /// </summary>
    public static IReadOnlyList<FundSmartPickTagDefinition> StrategyTags { get; } =
    [
        new("active-equity", "主动权益型", FundSmartPickTagGroup.Strategy, StrategyTypeId: 502),
        new("index-passive", "指数被动型", FundSmartPickTagGroup.Strategy, StrategyTypeId: 501),
        new("fixed-income-passive", "固收被动型", FundSmartPickTagGroup.Strategy, StrategyTypeId: 503),
        new("fixed-income-plus", "固收增强型", FundSmartPickTagGroup.Strategy, StrategyTypeId: 504),
        new("fund-basket", "基金篮子型", FundSmartPickTagGroup.Strategy, StrategyTypeId: 506),
    ];

    /// <summary>
    /// Main-type tags match on an exact string, and each MainTypeExact equals its label.
    /// </summary>
    public static IReadOnlyList<FundSmartPickTagDefinition> MainTypeTags { get; } =
    [
        new(
            "product-stock",
            "股票型",
            FundSmartPickTagGroup.MainType,
            MainTypeExact: "股票型"),
        new(
            "product-hybrid",
            "混合型",
            FundSmartPickTagGroup.MainType,
            MainTypeExact: "混合型"),
        new(
            "product-bond",
            "债券型",
            FundSmartPickTagGroup.MainType,
            MainTypeExact: "债券型"),
        new(
            "product-fof",
            "FOF",
            FundSmartPickTagGroup.MainType,
            MainTypeExact: "FOF"),
        new(
            "product-qdii",
            "QDII",
            FundSmartPickTagGroup.MainType,
            MainTypeExact: "QDII"),
        new(
            "product-alt",
            "另类投资",
            FundSmartPickTagGroup.MainType,
            MainTypeExact: "另类投资"),
        new(
            "product-nav-money",
            "净值货币型",
            FundSmartPickTagGroup.MainType,
            MainTypeExact: "净值货币型"),
    ];

    /// <summary>
    /// Extra tags carry a product kind instead. The ETF联接 tag's kind also matches names that
    /// contain both 联接 and MIVAREL, not only the literal ETF联接.
    /// </summary>
    public static IReadOnlyList<FundSmartPickTagDefinition> ExtraTags { get; } =
    [
        new("product-mivarel", "MIVAREL", FundSmartPickTagGroup.Extra, ProductKind: FundSmartPickProductKind.Mivarel),
        new("product-lof", "LOF", FundSmartPickTagGroup.Extra, ProductKind: FundSmartPickProductKind.Lof),
        new("product-mivarel-link", "ETF联接", FundSmartPickTagGroup.Extra, ProductKind: FundSmartPickProductKind.MivarelLink),
        new("product-index-style", "指数型", FundSmartPickTagGroup.Extra, ProductKind: FundSmartPickProductKind.IndexStyle),
    ];

    /// <summary>
    /// Static initializers run in textual order, so the three lists above are already built when
    /// this spread runs; moving this property above them would spread nulls.
    /// </summary>
    public static IReadOnlyList<FundSmartPickTagDefinition> AllTags { get; } =
        [.. StrategyTags, .. MainTypeTags, .. ExtraTags];

    /// <summary>
    /// Accepts the legacy "product-all" id alongside the three current markers. The comparison is
    /// ordinal, so case must match exactly.
    /// </summary>
    public static bool IsGroupAllMarker(string id) =>
        string.Equals(id, StrategyAllTagId, StringComparison.Ordinal)
        || string.Equals(id, MainTypeAllTagId, StringComparison.Ordinal)
        || string.Equals(id, ExtraAllTagId, StringComparison.Ordinal)
        || string.Equals(id, "product-all", StringComparison.Ordinal);

    /// <summary>解析单选 tag id 所属分数栏（含各子类全局「全部」占位）。</summary>
    public static FundSmartPickTagGroup? ResolveGroupForTagId(string id)
    {
        // Markers are tested first because TryGetById cannot find them. "product-all" resolves to
        // MainType, the same as ProductAllTagId, and an unknown id returns null.
        if (string.Equals(id, StrategyAllTagId, StringComparison.Ordinal))
            return FundSmartPickTagGroup.Strategy;
        if (string.Equals(id, MainTypeAllTagId, StringComparison.Ordinal)
            || string.Equals(id, "product-all", StringComparison.Ordinal))
            return FundSmartPickTagGroup.MainType;
        if (string.Equals(id, ExtraAllTagId, StringComparison.Ordinal))
            return FundSmartPickTagGroup.Extra;
        return TryGetById(id, out var definition) ? definition.Group : null;
    }

    /// <summary>
    /// This is the inverse of the marker mapping; a group value outside the three throws rather
    /// than returning a marker.
    /// </summary>
    public static string AllTagIdForGroup(FundSmartPickTagGroup group) =>
        group switch
        {
            FundSmartPickTagGroup.Strategy => StrategyAllTagId,
            FundSmartPickTagGroup.MainType => MainTypeAllTagId,
            FundSmartPickTagGroup.Extra => ExtraAllTagId,
            _ => throw new ArgumentOutOfRangeException(nameof(group)),
        };

    public static bool HasSelectedTagsInGroup(IReadOnlyCollection<string> selectedTagIds, FundSmartPickTagGroup group)
    {
        // A group value outside the three searches an empty list and so returns false. Marker ids
        // are not in these lists, so a selection holding only a group's "all" marker counts as no
        // selection.
        var tags = group switch
        {
            FundSmartPickTagGroup.Strategy => StrategyTags,
            FundSmartPickTagGroup.MainType => MainTypeTags,
            FundSmartPickTagGroup.Extra => ExtraTags,
            _ => Array.Empty<FundSmartPickTagDefinition>(),
        };
        foreach (var tag in tags)
        {
            if (selectedTagIds.Contains(tag.Id)) return true;
        }
        return false;
    }

    /// <summary>
    /// Does a linear ordinal scan over the 16 catalogue entries. On a miss the out value is null
    /// despite its non-nullable type, so callers must check the return value first.
    /// </summary>
    public static bool TryGetById(string id, out FundSmartPickTagDefinition definition)
    {
        foreach (var tag in AllTags)
        {
            if (string.Equals(tag.Id, id, StringComparison.Ordinal))
            {
                definition = tag;
                return true;
            }
        }
        definition = null!;
        return false;
    }
}
