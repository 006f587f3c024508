/*
 * Collects probe strings used to measure the width of the fund-name column. Summary rows become a
 * fixed label, blank names become "---", and other names are trimmed. When there are more entries
 * than the cap, only the cap-many longest by character count are kept.
 */
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

/// <summary>
/// 用于 GDI 探测「基金名称」列宽的探针文本（纯逻辑）。
/// </summary>
public static class AccountHoldingsNameWidthProbePresenter
{
    public const int DefaultCap = 24;

    public static List<string> Collect(
        IReadOnlyList<AccountPositionItem> positions,
        int cap = DefaultCap)
    {
        var names = new List<string>(positions.Count);
        foreach (var p in positions)
        {
            names.Add(
                p.IsSummaryRow ? "汇总" :
                string.IsNullOrWhiteSpace(p.FundName) ? "---" : p.FundName.Trim());
        }

        // At or under the cap, the names come back in row order; only the truncated case is
        // reordered.
        if (names.Count <= cap)
        {
            return names;
        }

        // The list is sorted by descending length, so truncation keeps the longest strings. Length
        // is a character count, not a measured width.
        names.Sort((a, b) => b.Length.CompareTo(a.Length));
        if (names.Count > cap)
        {
            names.RemoveRange(cap, names.Count - cap);
        }

        return names;
    }
}
