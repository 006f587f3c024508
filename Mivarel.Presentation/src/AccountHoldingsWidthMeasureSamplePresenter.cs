/*
 * Lazily picks rows for column-width measurement. A list no longer than cap passes through whole.
 * A longer list yields every summary row first, then fills the remaining budget with the other
 * rows in list order.
 */
using System;
using System.Collections.Generic;
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

/// <summary>
/// 表宽测量采样纯算法：超过 cap 时须保留所有汇总行，再按顺序在剩余 budget 内补样本。
/// </summary>
public static class AccountHoldingsWidthMeasureSamplePresenter
{
    public static IEnumerable<AccountPositionItem> Enumerate(IReadOnlyList<AccountPositionItem> positions, int cap)
    {
        if (positions.Count <= cap)
        {
            foreach (var item in positions)
            {
                yield return item;
            }

            yield break;
        }

        var yielded = new HashSet<int>();
        for (var idx = 0; idx < positions.Count; idx++)
        {
            if (positions[idx].IsSummaryRow)
            {
                yielded.Add(idx);
                yield return positions[idx];
            }
        }

        // If summary rows alone reach cap, budget is zero or negative, so no other rows follow and
        // the output may exceed cap.
        var budget = cap - yielded.Count;
        for (var idx = 0; idx < positions.Count && budget > 0; idx++)
        {
            if (yielded.Add(idx))
            {
                yield return positions[idx];
                budget--;
            }
        }
    }
}
