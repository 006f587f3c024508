using System;
using System.Collections.Generic;
using Mivarel.Application;

namespace Mivarel.Presentation;

/// <summary>
/// Per-host-instance NAV-history rows slot. Completion hands fresh rows in;
/// close / fund switch clears them.
/// </summary>
public sealed class FundDetailNavHistoryRowsState
{
    /// <summary>Full provider trade-axis rows.</summary>
    public IReadOnlyList<NavBoardRow> Rows { get; set; } = Array.Empty<NavBoardRow>();

    /// <summary>Row count.</summary>
    public int Count => Rows.Count;

    /// <summary>True when there are at least two rows for a trend.</summary>
    public bool HasEnoughForTrend => Count >= 2;

    /// <summary>Commits completion rows (null → empty).</summary>
    /// <param name="rows">Rows to commit.</param>
    public void Set(IReadOnlyList<NavBoardRow>? rows)
    {
        // Normalizing null to an empty array keeps Count and HasEnoughForTrend safe without null
        // checks.
        Rows = rows ?? Array.Empty<NavBoardRow>();
    }

    /// <summary>Discards rows on close / fund switch.</summary>
    public void Clear() => Rows = Array.Empty<NavBoardRow>();
}
