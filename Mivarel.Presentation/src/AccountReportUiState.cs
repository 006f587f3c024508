/*
 * Holds the report page's mutable UI state: hint and refresh-status texts, refresh flags, a
 * prewarm tick, an optional custom date range and the active page kind. Clear restores every
 * property to the value its initializer gives a new instance, by running the three partial resets
 * and restoring the page kind.
 */
namespace Mivarel.Presentation;

public sealed class AccountReportUiState
{
    public string HintText { get; set; } = AccountPageInitialTextPresenter.BuildReportHintText();

    public string RefreshStatusText { get; set; } = AccountRefreshStatusPresenter.BuildInitial();

    public bool RiskContextCached { get; set; }

    public bool RefreshInProgress { get; set; }

    public bool RefreshRestartRequested { get; set; }

    public long LastPrewarmTick { get; set; }

    /// <summary>
    /// Dates are stored as yyyymmdd integers, where null means no custom bound. ClearCustomRange
    /// nulls both bounds together.
    /// </summary>
    public int? CustomBeginYyyymmdd { get; set; }

    public int? CustomEndYyyymmdd { get; set; }

    public AccountReportPageKind PageKind { get; set; } = AccountReportPageKind.Valuation;

    public void ClearCustomRange()
    {
        CustomBeginYyyymmdd = null;
        CustomEndYyyymmdd = null;
    }

    public void ResetTexts()
    {
        HintText = AccountPageInitialTextPresenter.BuildReportHintText();
        RefreshStatusText = AccountRefreshStatusPresenter.BuildInitial();
    }

    public void ClearFlags()
    {
        RiskContextCached = false;
        RefreshInProgress = false;
        RefreshRestartRequested = false;
        // Zero matches the tick of a freshly created instance.
        LastPrewarmTick = 0;
    }

    public void Clear()
    {
        ClearFlags();
        ClearCustomRange();
        PageKind = AccountReportPageKind.Valuation;
        ResetTexts();
    }
}
