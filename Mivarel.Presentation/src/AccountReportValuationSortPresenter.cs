/*
 * Sort returns a deferred LINQ ordering, which runs only when the result is enumerated.
 */
using System.Linq;
using Mivarel.Domain;

namespace Mivarel.Presentation;

/// <summary>分析页「价值估值」主表全量行排序：按估涨幅降序，再按基金代码。</summary>
public static class AccountReportValuationSortPresenter
{
    /// <summary>价值估值主表行排序（PC）。</summary>
    public static IEnumerable<AccountValuationRow> Sort(IReadOnlyList<AccountValuationRow> rows)
    {
        // A row with no sort key counts as -1, so it lands below every estimate above -1.
        return rows
            .OrderByDescending(r => r.EstimatedChangePctSortKey ?? -1m)
            .ThenBy(r => r.FundCode, StringComparer.Ordinal);
    }
}
