/*
 * Caches one supplement snapshot plus a flag used while a report selection is applied.
 * ClearSnapshot drops only the snapshot and leaves the flag set, whereas Clear resets both.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

public sealed class FundDetailSupplementCacheState
{
    public FundDetailSupplementSnapshot? Snapshot { get; set; }

    public bool IsApplyingReportSelection { get; set; }

    public bool HasSnapshot => Snapshot is not null;

    public void Set(FundDetailSupplementSnapshot snapshot) => Snapshot = snapshot;

    public void ClearSnapshot() => Snapshot = null;

    public void Clear()
    {
        Snapshot = null;
        IsApplyingReportSelection = false;
    }
}
