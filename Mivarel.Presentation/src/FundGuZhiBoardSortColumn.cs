namespace Mivarel.Presentation;

/// <summary>
/// Sortable column of the valuation (估值) board; the name goes into the tab-cache fingerprint.
/// </summary>
public enum FundGuZhiBoardSortColumn
{
    EstChangePct,
    Deviation
}
