/*
 * Builds the two-level candidate tree for the first splice step and resolves what a splice add
 * action picks. BuildRootNodes returns two empty category roots (all funds and market/industry
 * indexes), and the UI fills each one separately through BuildAllFundLeaves (reading the
 * IFundCatalog) or BuildIndexLeaves (reading IndexMarketCatalog). A node counts as a group only
 * when its Code is null, and CollectLeafCodes relies on that rule. The remaining helpers route the
 * add button, narrow keypad candidates, cap how many selections are accepted, detect duplicates
 * and turn typed keypad input into a series code.
 */
using Mivarel.Application.Funds;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivarel.Presentation;

/// <summary>
/// 在拼接模式下，首层拼接的候选树：全拼场外基金代码 + 市场/行业指数列表，
/// 每行形如「512660  证券公司指数」。
/// </summary>
public static class FundSpliceSelectTreePresenter
{
    /// <summary>
    /// Default cap on fund leaves shown under the all-funds root before the hint row is appended.
    /// </summary>
    public const int MaxAllFundPreviewLeaves = 20;

    public static string AllFundsRootTitle => FundSpliceSelectTreeCopyPresenter.AllFundsRoot;

    public static string MarketIndexRootTitle => FundSpliceSelectTreeCopyPresenter.MarketIndexRoot;

    public static string AllFundsPreviewHintTitle => FundSpliceSelectTreeCopyPresenter.AllFundsPreviewHint;
    /// <summary>
    /// 构建首层树的顶部两种分类节点（全拼 / 市场/行业指数）。
    /// 子行由 <see cref="BuildAllFundLeaves"/> 或 <see cref="BuildIndexLeaves"/> 构建。
    /// </summary>
    public static IReadOnlyList<FundSpliceSelectNode> BuildRootNodes()
    {
        // Both roots carry a null code, so IsGroup is true for them even though their children
        // arrays start empty.
        return
        [
            new FundSpliceSelectNode(
                AllFundsRootTitle,
                null,
                Array.Empty<FundSpliceSelectNode>(),
                FundSpliceSeriesKind.Fund),
            new FundSpliceSelectNode(
                MarketIndexRootTitle,
                null,
                Array.Empty<FundSpliceSelectNode>(),
                FundSpliceSeriesKind.Index)
        ];
    }

    /// <summary>
    /// 全拼分类下的场外基金叶子：排除货币型后取前 N 条，按代码排序；
    /// 超出上限或目录被截断时追加一条提示行。
    /// </summary>
    public static IReadOnlyList<FundSpliceSelectNode> BuildAllFundLeaves(
        IFundCatalog catalog,
        int maxLeaves = MaxAllFundPreviewLeaves)
    {
        // A negative cap throws; a cap of zero is allowed through.
        ArgumentNullException.ThrowIfNull(catalog);
        if (maxLeaves < 0)
        {
            throw new ArgumentOutOfRangeException(nameof(maxLeaves));
        }

        // Only a catalog that is both not ready and empty yields no rows; a ready catalog with
        // zero names still goes on to TakeCodes.
        if (!catalog.IsReady && catalog.NameCount == 0)
        {
            return Array.Empty<FundSpliceSelectNode>();
        }

        // Reads eight times the cap so that invalid or money-type codes skipped below still leave
        // enough rows to fill it, for example a cap of 20 peeks 160 codes. Math.Max falls back to
        // the cap itself if the product wraps negative.
        var peek = maxLeaves <= 0 ? 0 : Math.Max(maxLeaves * 8, maxLeaves);
        var codes = catalog.TakeCodes(peek, out var truncated);

        var entries = new List<(string Code, string Name)>(Math.Max(maxLeaves, 1));
        var truncatedByCap = false;

        foreach (var raw in codes)
        {
            // Codes that are not exactly six digits after trimming are dropped silently.
            if (!TryNormalizeFundCode(raw, out var normalized))
            {
                continue;
            }

            Mivarel.Application.Funds.FundCatalogMeta meta;
            // Money-type funds are excluded only when metadata exists and its InvestType matches
            // ordinally; funds without metadata are kept.
            if (catalog.TryGetMeta(normalized, out meta) &&
                string.Equals(meta.InvestType, FundDetailPeerFundsCopyPresenter.MoneyType, StringComparison.Ordinal))
            {
                continue;
            }

            string display;
            // A missing or blank name falls back to showing the code, so the row reads like
            // "000001  000001".
            if (catalog.TryGetName(normalized, out var resolvedName) && !string.IsNullOrWhiteSpace(resolvedName))
            {
                display = resolvedName;
            }
            else
            {
                display = normalized;
            }

            entries.Add((normalized, display));

            // The cap is checked after adding, so a positive cap yields exactly that many entries
            // before the loop stops and marks the list as cut.
            if (entries.Count >= maxLeaves)
            {
                truncatedByCap = true;
                break;
            }
        }

        // A catalog-side cut also adds the hint, but only when at least one row survived
        // filtering; an empty result never shows the hint alone.
        if (!truncatedByCap && truncated && entries.Count > 0)
        {
            truncatedByCap = true;
        }

        // Sorting happens after selection, so the rows are the first N in catalog order, then
        // reordered by code ordinally.
        entries.Sort((a, b) => string.CompareOrdinal(a.Code, b.Code));

        var leaves = new List<FundSpliceSelectNode>(entries.Count + (truncatedByCap ? 1 : 0));
        for (var i = 0; i < entries.Count; i++)
        {
            var (code, name) = entries[i];
            leaves.Add(new FundSpliceSelectNode(BuildDisplayText(code, name), code, Array.Empty<FundSpliceSelectNode>(), FundSpliceSeriesKind.Fund));
        }

        if (truncatedByCap)
        {
            // The hint row has an empty, non-null code, which keeps it a leaf rather than a group;
            // the recursive collector skips it because it ignores blank codes.
            leaves.Add(new FundSpliceSelectNode(AllFundsPreviewHintTitle, string.Empty, Array.Empty<FundSpliceSelectNode>(), FundSpliceSeriesKind.Fund));
        }

        return leaves;
    }

    /// <summary>
    /// 市场/行业分类下的指数叶子，来自 <see cref="IndexMarketCatalog.BoardListEntries" />。
    /// </summary>
    public static IReadOnlyList<FundSpliceSelectNode> BuildIndexLeaves()
    {
        // One Index leaf per catalog entry, in the catalog's own order, with no filtering or cap.
        var leaves = new List<FundSpliceSelectNode>(IndexMarketCatalog.BoardListEntries.Length);
        foreach (var entry in IndexMarketCatalog.BoardListEntries)
        {
            leaves.Add(new FundSpliceSelectNode(BuildDisplayText(entry.Code, entry.DisplayName), entry.Code, Array.Empty<FundSpliceSelectNode>(), FundSpliceSeriesKind.Index));
        }

        return leaves;
    }

    /// <summary>
    /// 收集选中节点下所有叶子的系列代码。
    /// </summary>
    public static IReadOnlyList<string> CollectLeafCodes(FundSpliceSelectNode node)
    {
        ArgumentNullException.ThrowIfNull(node);
        // A leaf returns just its own code; a group is walked depth-first, so codes come back in
        // tree order.
        if (!node.IsGroup)
        {
            return node.Code is null ? Array.Empty<string>() : [node.Code];
        }

        var codes = new List<string>();
        CollectLeafCodesRecursive(node, codes);
        return codes;
    }

    /// <summary>
    /// 拼接候选过滤：剔除不可拼接类型的条目；没有需剔除的条目时原样返回。
    /// </summary>
    public static IReadOnlyList<FundKeypadEntry> NarrowSpliceKeypadEntries(
        IReadOnlyList<FundKeypadEntry> entries)
    {
        ArgumentNullException.ThrowIfNull(entries);
        // Empty input returns a fresh empty array instead of the caller's list.
        if (entries.Count == 0)
        {
            return Array.Empty<FundKeypadEntry>();
        }

        var hasExcluded = false;
        // A scan runs first so that the common case, where nothing is excluded, returns the
        // caller's own list instance without allocating.
        for (var i = 0; i < entries.Count; i++)
        {
            if (IsExcludedSpliceKind(entries[i].Kind))
            {
                hasExcluded = true;
                break;
            }
        }

        if (!hasExcluded)
        {
            return entries;
        }

        // Filtering keeps the original order of the surviving entries.
        var results = new List<FundKeypadEntry>(entries.Count);
        foreach (var e in entries)
        {
            if (!IsExcludedSpliceKind(e.Kind))
            {
                results.Add(e);
            }
        }

        return results;
    }

    /// <summary>
    /// OtherFund and MoneyFund are the only kinds that cannot be spliced.
    /// </summary>
    private static bool IsExcludedSpliceKind(FundKeypadKind kind) =>
        kind == FundKeypadKind.OtherFund || kind == FundKeypadKind.MoneyFund;

    /// <summary>
    /// 决定拼接添加按钮应该按哪条路由走：候选下拉可见 → Keypad；
    /// 否则树上有选中 → Tree；都没有 → None。
    /// </summary>
    public static FundSpliceAddSource ResolveAddSource(bool keypadCandidateVisible, bool hasTreeSelection)
    {
        // A visible keypad dropdown wins even when the tree also has a selection.
        if (keypadCandidateVisible)
        {
            return FundSpliceAddSource.Keypad;
        }

        return hasTreeSelection ? FundSpliceAddSource.Tree : FundSpliceAddSource.None;
    }

    /// <summary>
    /// 按系列代码解析展示名称：优先使用市场/行业指数目录中的指数名称，
    /// 否则交给 <paramref name="resolveFundName"/> 解析。
    /// </summary>
    public static string ResolveSpliceSeriesDisplayName(string code, Func<string, string> resolveFundName)
    {
        // An index name wins over a fund name for the same code; an index entry with a blank name
        // falls through to resolveFundName.
        var index = IndexMarketCatalog.FindByCode(code);
        if (index is not null && !string.IsNullOrWhiteSpace(index.DisplayName))
        {
            return index.DisplayName;
        }

        return resolveFundName(code);
    }

    /// <summary>
    /// 按代码推断拼接系列类型：命中指数目录为指数，否则为基金。
    /// </summary>
    public static FundSpliceSeriesKind InferSpliceKindFromCode(string code)
    {
        // Any code found in the index catalog is treated as an index, even if a fund shares that
        // code.
        return IndexMarketCatalog.FindByCode(code) is not null
            ? FundSpliceSeriesKind.Index
            : FundSpliceSeriesKind.Fund;
    }

    /// <summary>
    /// Codes compare case-insensitively. With allowDuplicateCode false, the same code alone counts
    /// as a duplicate. With it true, a fund and an index sharing one code are both accepted, and
    /// only the same code with the same Kind is rejected.
    /// </summary>
    public static bool IsDuplicateSpliceSelection(FundSpliceCodeSelection a, FundSpliceCodeSelection b, bool allowDuplicateCode)
    {
        return string.Equals(a.Code, b.Code, StringComparison.OrdinalIgnoreCase)
            && (!allowDuplicateCode || a.Kind == b.Kind);
    }

    /// <summary>
    /// With a cap of 10, 7 already chosen and 5 incoming, remain is 3, so 3 are accepted; with 12
    /// already chosen, remain is -2 and 0 are accepted. No cap accepts everything incoming.
    /// </summary>
    public static int ResolveAcceptCount(int currentCount, int incomingCount, int? maxSelection)
    {
        if (maxSelection is null)
        {
            return incomingCount;
        }

        var remain = maxSelection.Value - currentCount;
        return remain > 0
            ? Math.Min(incomingCount, remain)
            : 0;
    }

    public static string? ResolveKeypadCode(string input, IReadOnlyList<FundKeypadEntry> keypadEntries)
    {
        // Input is trimmed and upper-cased once, so every lookup below sees the same normalized
        // query, and null counts as empty.
        var query = (input ?? string.Empty).Trim().ToUpperInvariant();
        if (query.Length == 0)
        {
            return null;
        }

        // The resolution order is: exact index code, then a unique keypad filter hit, then an
        // exact code among several hits, then a bare six-digit fund code. For example, " 000001 "
        // with no keypad match still resolves to "000001".
        var index = IndexMarketCatalog.FindByCode(query);
        if (index is not null)
        {
            return index.Code;
        }

        if (keypadEntries.Count > 0)
        {
            var filtered = FundKeypadFilterPresenter.Filter(keypadEntries, query);
            if (filtered.Count == 1)
            {
                return filtered[0].Code;
            }

            // With several filter hits, only an exact code match is taken, so an ambiguous prefix
            // returns null unless it is itself a valid six-digit code.
            var exact = filtered.FirstOrDefault(entry => string.Equals(entry.Code, query, StringComparison.OrdinalIgnoreCase));
            if (exact is not null)
            {
                return exact.Code;
            }
        }

        return TryNormalizeFundCode(query, out var normalized) ? normalized : null;
    }

    private static void CollectLeafCodesRecursive(FundSpliceSelectNode node, List<string> codes)
    {
        if (!node.IsGroup)
        {
            // Blank codes, such as the preview hint row's empty code, are left out of the
            // collected list.
            if (!string.IsNullOrWhiteSpace(node.Code))
            {
                codes.Add(node.Code!);
            }

            return;
        }

        foreach (var child in node.Children)
        {
            CollectLeafCodesRecursive(child, codes);
        }
    }

    /// <summary>
    /// The normalized output is set even on failure; it succeeds only for exactly six ASCII digits,
    /// so "12345A" and "0000011" both fail.
    /// </summary>
    private static bool TryNormalizeFundCode(string code, out string normalized)
    {
        normalized = code.Trim().ToUpperInvariant();
        return normalized.Length == 6 && normalized.All(ch => ch is >= '0' and <= '9');
    }

    /// <summary>
    /// 「代码  名称」排版，代码与名称之间两个空格。
    /// </summary>
    private static string BuildDisplayText(string code, string name)
    {
        // Two spaces separate the code and the name, giving rows like "512660  证券公司指数".
        return $"{code}  {name}";
    }
}

/// <summary>
/// A record struct, so the code and kind are compared by value; IsDuplicateSpliceSelection compares
/// the code without regard to case.
/// </summary>
public readonly record struct FundSpliceCodeSelection(string Code, FundSpliceSeriesKind Kind);

/// <summary>
/// Group or leaf is decided by whether Code is null, not by the number of children; a null children
/// argument becomes an empty array, so Children is never null.
/// </summary>
public sealed class FundSpliceSelectNode
{
    public FundSpliceSelectNode(
        string title,
        string? code,
        IReadOnlyList<FundSpliceSelectNode> children,
        FundSpliceSeriesKind kind = FundSpliceSeriesKind.Fund)
    {
        Title = title;
        Code = code;
        Children = children ?? Array.Empty<FundSpliceSelectNode>();
        Kind = kind;
    }

    public string Title { get; }

    /// <summary>
    /// 叶子节点的系列代码（基金或指数代码）；分组节点为 null。
    /// </summary>
    public string? Code { get; }

    public IReadOnlyList<FundSpliceSelectNode> Children { get; }

    public FundSpliceSeriesKind Kind { get; }

    public bool IsGroup => Code is null;

    public string DisplayText => Title;
}
