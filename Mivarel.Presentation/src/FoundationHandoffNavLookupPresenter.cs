/*
 * Builds the lookup for the handoff's second stage: CollectKeptCodes turns meta codes into a
 * case-insensitive set without blank entries, and BuildFromSourceRows keeps the first latest-board
 * row for each code in that set. Codes are never trimmed, so padded codes match only equally
 * padded ones.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 移交包「第二段快消费」表过滤/去重逻辑。
/// 纯函数、无 I/O、可单测。
/// </summary>
public static class FoundationHandoffNavLookupPresenter
{
    /// <summary>
    /// 按入选码集合从 latest 净值盘取"首遍命中"的种子行(同码重复行只用第一条)。
    /// 入参 <paramref name="sourceRows"/> 来自 latest 盘,<paramref name="keptCodes"/> 来自 meta codes。
    /// </summary>
    public static Dictionary<string, Mivarel.Application.NavBoardRow> BuildFromSourceRows(
        IReadOnlyList<Mivarel.Application.NavBoardRow> sourceRows,
        IReadOnlySet<string> keptCodes)
    {
        ArgumentNullException.ThrowIfNull(sourceRows);
        ArgumentNullException.ThrowIfNull(keptCodes);

        // Capacity uses the kept-code count as a size hint; keys compare ordinally ignoring case,
        // so rows coded abc then ABC keep only the abc row.
        var dict = new Dictionary<string, Mivarel.Application.NavBoardRow>(Math.Max(0, keptCodes.Count), StringComparer.OrdinalIgnoreCase);
        for (var i = 0; i < sourceRows.Count; i++)
        {
            var row = sourceRows[i];
            if (string.IsNullOrWhiteSpace(row.Code)) continue;
            // Membership follows keptCodes' own comparer, which is case-insensitive when the set
            // comes from CollectKeptCodes.
            if (!keptCodes.Contains(row.Code)) continue;
            if (dict.ContainsKey(row.Code)) continue;
            dict[row.Code] = row;
        }

        return dict;
    }

    /// <summary>
    /// 收集入选码集合(忽略空白,用于第二段过滤源 latest 盘)。
    /// </summary>
    public static HashSet<string> CollectKeptCodes(IEnumerable<string> codes)
    {
        ArgumentNullException.ThrowIfNull(codes);
        var set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var code in codes)
        {
            if (string.IsNullOrWhiteSpace(code)) continue;
            set.Add(code);
        }

        return set;
    }
}
