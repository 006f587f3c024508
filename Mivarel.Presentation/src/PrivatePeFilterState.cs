/*
 * Immutable records holding the private PE holders screen's filter and sort choices, and the rows,
 * counts and labels it shows.
 */
namespace Mivarel.Presentation;

/// <summary>
/// Year is nullable, so it can be left unset.
/// </summary>
public sealed record PrivatePeHoldersFilterState(
    int? Year,
    string Quarter,
    bool ChangesOnly,
    string SearchText,
    string ViewMode,
    string SortKey,
    bool SortDescending);

public sealed record PrivatePeHoldersViewModel(
    string ViewMode,
    IReadOnlyList<PrivatePeStockRow> StockRows,
    IReadOnlyList<PrivatePeProductGroupRow> ProductGroups,
    int StockCount,
    int ProductCount,
    string SelectedQuarterLabel,
    string WindowLabel);
