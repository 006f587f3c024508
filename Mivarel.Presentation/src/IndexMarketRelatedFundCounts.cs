/*
 * Works out how many related funds an index card shows and which funds they are, then turns both
 * into display text. Both lookups try the trimmed catalog code first and then each legacy alias in
 * order, matching keys case-insensitively. The first entry with a positive count, or a non-empty
 * list, wins. Callers resolve the count and the funds separately and pass both to
 * FormatTooltipText, which shows the pending message when a count has no usable list.
 */
using System.Collections.Generic;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>
/// 指数市场模块卡片：关联成分基金数量。
/// </summary>
public static class IndexMarketRelatedFundCounts
{
    /// <summary>主目录编号 → 历史缓存别名（计数 + 基金见证）。</summary>
    private static readonly Dictionary<string, string[]> LegacyCountAliases = new(StringComparer.OrdinalIgnoreCase)
    {
        ["DAX"] = ["GDAXI", "DE:DAX"],
        ["FTSE"] = ["FTSE100", "UKX", "UK:FTSE100"],
        ["000903"] = ["SH000903"],
        ["899050"] = ["BJ899050"]
    };

    /// <summary>
    /// Returns null when the snapshot or code is missing, or when neither the code nor any alias
    /// has a positive count. For example, " dax " with Counts holding only "gdaxi" = 12 misses on
    /// DAX and returns 12 through the first alias.
    /// </summary>
    public static int? ResolveCount(string? catalogCode, IndexRelatedFundsSnapshot? snapshot)
    {
        if (snapshot is null || string.IsNullOrWhiteSpace(catalogCode))
        {
            return null;
        }

        var code = catalogCode.Trim();
        if (TryGetPositiveCount(snapshot, code, out var primary))
        {
            return primary;
        }

        if (LegacyCountAliases.TryGetValue(code, out var aliases))
        {
            foreach (var alias in aliases)
            {
                if (TryGetPositiveCount(snapshot, alias, out var aliased))
                {
                    return aliased;
                }
            }
        }

        return null;
    }

    private static bool TryGetPositiveCount(IndexRelatedFundsSnapshot snapshot, string code, out int count)
    {
        // Scans every entry so the match is case-insensitive whatever comparer Counts has. A zero
        // or negative count is treated as absent, so the aliases still get tried.
        foreach (var kv in snapshot.Counts)
        {
            if (string.Equals(kv.Key, code, StringComparison.OrdinalIgnoreCase) && kv.Value > 0)
            {
                count = kv.Value;
                return true;
            }
        }

        count = 0;
        return false;
    }

    public static string FormatCountText(int? count) =>
        count.HasValue && count.Value > 0 ? count.Value.ToString() : "---";

    /// <summary>
    /// Same fallback order as ResolveCount but over FundsByCatalog, so the count and the list can
    /// be found under different keys.
    /// </summary>
    public static IReadOnlyList<IndexRelatedFundEntry>? ResolveFunds(string? catalogCode, IndexRelatedFundsSnapshot? snapshot)
    {
        if (snapshot is null || string.IsNullOrWhiteSpace(catalogCode))
        {
            return null;
        }

        var code = catalogCode.Trim();
        if (TryGetFundList(snapshot, code, out var funds))
        {
            return funds;
        }

        if (LegacyCountAliases.TryGetValue(code, out var aliases))
        {
            foreach (var alias in aliases)
            {
                if (TryGetFundList(snapshot, alias, out funds))
                {
                    return funds;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Each part is trimmed and an empty part is dropped; two empty parts give an empty string,
    /// which FormatTooltipText filters out.
    /// </summary>
    public static string FormatFundLine(IndexRelatedFundEntry entry)
    {
        var code = entry.Code?.Trim() ?? string.Empty;
        var name = entry.Name?.Trim() ?? string.Empty;
        if (string.IsNullOrEmpty(code))
        {
            return name;
        }

        return string.IsNullOrEmpty(name) ? code : code + " " + name;
    }

    /// <summary>
    /// 计数 &gt;0 但尚未拿到任何 <c>FundsByCatalog</c> 映射时，悬浮标题为 pending 文案，
    /// 见 <see cref="IndexMarketRelatedFundCountsCopyPresenter"/>。
    /// </summary>
    public static string? FormatTooltipText(IReadOnlyList<IndexRelatedFundEntry>? funds, int? count)
    {
        if (!count.HasValue || count.Value <= 0)
        {
            return null;
        }

        // Null or empty funds alongside a positive count means the detail has not arrived yet.
        if (funds is null || funds.Count == 0)
        {
            return IndexMarketRelatedFundCountsCopyPresenter.DetailPending;
        }

        var lines = new List<string>(funds.Count);
        foreach (var fund in funds)
        {
            var line = FormatFundLine(fund);
            if (!string.IsNullOrWhiteSpace(line))
            {
                lines.Add(line);
            }
        }

        // If every entry formatted to blank text, the pending message replaces an empty tooltip.
        return lines.Count > 0 ? string.Join('\n', lines) : IndexMarketRelatedFundCountsCopyPresenter.DetailPending;
    }

    private static bool TryGetFundList(
        IndexRelatedFundsSnapshot snapshot,
        string code,
        out IReadOnlyList<IndexRelatedFundEntry>? funds)
    {
        foreach (var kv in snapshot.FundsByCatalog)
        {
            // A null or empty list under a matching key is a miss, so later keys and aliases are
            // still tried.
            if (string.Equals(kv.Key, code, StringComparison.OrdinalIgnoreCase)
                && kv.Value is { Count: > 0 })
            {
                funds = kv.Value;
                return true;
            }
        }

        funds = null;
        return false;
    }
}
