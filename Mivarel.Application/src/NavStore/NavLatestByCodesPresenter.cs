/*
 * Looks up the latest snapshot rows for a set of fund codes in two steps. BuildIndex is called
 * once on all rows, and Select then reads from that index for each query. Select returns rows in
 * the order the codes were queried, so a code listed twice returns its row twice.
 */
using Mivarel.Domain.NavStore;

namespace Mivarel.Application.NavStore;

/// <summary>
/// 基金工作台「单次快照」的纯内存查表：与 IO 实现（如 <c>NavHistLatestSnapshotFileCodec</c>）解耦，便于单测与替换数据源。
/// </summary>
public static class NavLatestByCodesPresenter
{
    /// <summary>按基金代码建立大小写不敏感的只读索引；跳过空白代码键。</summary>
    public static IReadOnlyDictionary<string, FundLatestSnapshotRow> BuildIndex(IReadOnlyList<FundLatestSnapshotRow> rows)
    {
        ArgumentNullException.ThrowIfNull(rows);

        var map = new Dictionary<string, FundLatestSnapshotRow>(rows.Count, StringComparer.OrdinalIgnoreCase);
        foreach (var row in rows)
        {
            if (string.IsNullOrWhiteSpace(row.FundCode))
            {
                continue;
            }

            // With the indexer, a repeated code keeps the last row. For example, rows "abc" then
            // "ABC" leave one entry that holds the second row.
            map[row.FundCode] = row;
        }

        return map;
    }

    /// <summary>从已建索引中按查询顺序摘取命中项（粒度与输入一致，未命中则跳过）。</summary>
    public static IReadOnlyList<FundLatestSnapshotRow> Select(
        IReadOnlyDictionary<string, FundLatestSnapshotRow> byCode,
        IReadOnlyCollection<string> codes)
    {
        ArgumentNullException.ThrowIfNull(byCode);
        ArgumentNullException.ThrowIfNull(codes);

        if (codes.Count == 0)
        {
            // An empty query returns the shared empty array without allocating a list.
            return Array.Empty<FundLatestSnapshotRow>();
        }

        var list = new List<FundLatestSnapshotRow>(codes.Count);
        foreach (var code in codes)
        {
            if (string.IsNullOrWhiteSpace(code))
            {
                continue;
            }

            // The query code is trimmed before lookup but index keys are not. Whether case is
            // ignored depends on the comparer of byCode, which is case-insensitive when the index
            // comes from BuildIndex.
            if (byCode.TryGetValue(code.Trim(), out var row))
            {
                list.Add(row);
            }
        }

        return list;
    }
}
