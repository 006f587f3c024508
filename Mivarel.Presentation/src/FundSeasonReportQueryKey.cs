/*
 * Builds a query key whose fields are normalized so equivalent queries share one cache id. Null
 * fields become empty, period and search are trimmed, a whitespace-only search becomes empty, and
 * order becomes asc or desc.
 */
using System;

namespace Mivarel.Presentation;

/// <summary>季报查询键：标签页、报告期、排序、升降与搜索词共同决定一次查询。</summary>
public readonly record struct FundSeasonReportQueryKey(string Tab, string Period, string Sort, string Order, string Search)
{
    /// <summary>
    /// Tab and sort are neither trimmed nor case-folded, so "X" and " X" produce different cache
    /// ids.
    /// </summary>
    public static FundSeasonReportQueryKey Create(string tab, string period, string sort, string order, string search)
        => new(
            tab ?? string.Empty,
            (period ?? string.Empty).Trim(),
            sort ?? string.Empty,
            FundSeasonReportSortPresenter.NormalizeOrder(order),
            string.IsNullOrWhiteSpace(search) ? string.Empty : search.Trim());

    /// <summary>以单元分隔符拼接各字段，作为缓存字典键。</summary>
    public string CacheId => string.Join('\u001f', Tab, Period, Sort, Order, Search);
}
