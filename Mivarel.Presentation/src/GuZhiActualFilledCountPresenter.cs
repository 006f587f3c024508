/*
 * Counts how many rows or texts in the actual-value column hold a real value rather than a
 * placeholder, using one shared test for board rows and for loose strings.
 */
using System;
using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>固值列表中「实际值」列已落地（非占位）条数统计。</summary>
public static class GuZhiActualFilledCountPresenter
{
    /// <summary>
    /// Null, blank and the exact text "---" all count as not yet filled; any other text, including
    /// "0", counts as filled.
    /// </summary>
    public static bool IsFilledDisplayText(string? text) =>
        !string.IsNullOrWhiteSpace(text) && !string.Equals(text, "---", StringComparison.Ordinal);

    public static int Count(IReadOnlyList<FundGuZhiBoardRow> rows)
    {
        int n = 0;
        for (var i = 0; i < rows.Count; i++)
        {
            if (IsFilledDisplayText(rows[i].ActualNavText))
            {
                n++;
            }
        }

        return n;
    }

    public static int CountFilledTexts(IEnumerable<string> texts)
    {
        var n = 0;
        foreach (var t in texts)
        {
            if (IsFilledDisplayText(t))
            {
                n++;
            }
        }

        return n;
    }
}
