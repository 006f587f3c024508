/*
 * Five mutable boolean flags for the detail-page host, which callers set and read directly. Clear
 * returns all five to false.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 详情页宿主 wire-once 标记（与 Android FundDetailWireOnceState 对齐）。
/// </summary>
public sealed class FundDetailWireOnceState
{
    public bool TrendYAxisDoubleTapWired { get; set; }

    public bool CompanyPanelClickWired { get; set; }

    public bool ManagerPanelClickWired { get; set; }

    public bool ManagerCardsPanelClickWired { get; set; }

    /// <summary>
    /// Unlike the others, this flag is scoped to a single input cycle rather than to wiring.
    /// </summary>
    public bool TrendContextHandledThisInputCycle { get; set; }

    public void Clear()
    {
        TrendYAxisDoubleTapWired = false;
        CompanyPanelClickWired = false;
        ManagerPanelClickWired = false;
        ManagerCardsPanelClickWired = false;
        TrendContextHandledThisInputCycle = false;
    }
}
