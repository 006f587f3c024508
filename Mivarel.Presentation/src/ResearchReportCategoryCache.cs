/*
 * Keeps, in memory, a snapshot of the research-report list for each category: its rows, the page
 * position and the time it was loaded. The cache is a dictionary keyed by category, and
 * ResearchReportCategoryCachePresenter decides whether a stored entry is fresh.
 */
using System.Collections.Generic;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>基金研报类目持久化快照。</summary>
public sealed class ResearchReportCategoryCacheEntry
{
    public ResearchReportCategoryCacheEntry(
        IReadOnlyList<ResearchReportListRow> rows,
        int currentPage,
        int totalPages,
        DateTime loadedAtUtc)
    {
        // Null rows become an empty array, so readers can use Rows.Count without a null check.
        Rows = rows ?? Array.Empty<ResearchReportListRow>();
        CurrentPage = currentPage;
        TotalPages = totalPages;
        LoadedAtUtc = loadedAtUtc;
    }

    public IReadOnlyList<ResearchReportListRow> Rows { get; }

    public int CurrentPage { get; }

    public int TotalPages { get; }

    /// <summary>
    /// Compared against a UTC now in ResearchReportCategoryCachePresenter.Classify to derive the
    /// entry's age.
    /// </summary>
    public DateTime LoadedAtUtc { get; }
}

/// <summary>按类目缓存列表快照（跨主窗打开保留）。</summary>
public sealed class ResearchReportCategoryCache
{
    public const int MaxCategories = 2;

    private readonly Dictionary<ResearchReportPanelCategory, ResearchReportCategoryCacheEntry> _map = new();

    public int Count => _map.Count;

    public void Save(ResearchReportPanelCategory category, ResearchReportCategoryCacheEntry entry)
        => _map[category] = entry ?? throw new ArgumentNullException(nameof(entry));

    public ResearchReportCategoryCacheEntry? TryGet(ResearchReportPanelCategory category)
        => _map.TryGetValue(category, out var entry) ? entry : null;

    public void Clear() => _map.Clear();
}
