namespace Mivarel.Presentation;

/// <summary>
/// Sort order of smart-pick results.
/// </summary>
public enum FundSmartPickSort
{
    StarDesc,
    IntervalReturnDesc,
    IntervalReturnAsc,
    CagrDesc,
    CagrAsc,
    MaxDrawdownAsc,
    MaxDrawdownDesc,
    SharpeDesc,
    SharpeAsc
}
