/*
 * Holds the board's in-memory valuation snapshot with its dedup version string, which falls back
 * to the EmptyDataVer sentinel. Clear resets both values, while ClearSnapshot drops only the
 * snapshot.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>当前板卡内存中的估值快照及去重版本号。</summary>
public sealed class BoardGuZhiSnapshotState
{
    public const string EmptyDataVer = "00000000000000";

    public FundGuZhiReportSnapshot? Snapshot { get; set; }

    public string DataVer { get; set; } = EmptyDataVer;

    public bool HasSnapshot => Snapshot is not null;

    /// <summary>
    /// Reads zero when no snapshot is held.
    /// </summary>
    public int ItemCount => Snapshot?.Items.Count ?? 0;

    public void Set(FundGuZhiReportSnapshot snapshot, string? dataVer = null)
    {
        Snapshot = snapshot;
        // A null dataVer keeps the previous version, and a blank one resets it to the sentinel.
        if (dataVer is not null)
        {
            DataVer = string.IsNullOrWhiteSpace(dataVer) ? EmptyDataVer : dataVer;
        }
    }

    public void ClearSnapshot()
    {
        Snapshot = null;
    }

    public void Clear()
    {
        Snapshot = null;
        DataVer = EmptyDataVer;
    }
}
