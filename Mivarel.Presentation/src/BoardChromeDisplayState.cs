/*
 * Holds the mutable header, source, endpoint status, trade-day and hot-item values shown by the
 * board chrome. The property initializers match exactly what Clear restores, so a cleared instance
 * looks like a new one.
 */
namespace Mivarel.Presentation;

public sealed class BoardChromeDisplayState
{
    public string HeaderText { get; set; } = LegacyBoardStatusTextPresenter.BuildInitialHeaderText();
    public string SourceText { get; set; } = LegacyBoardStatusTextPresenter.BuildNotLoadedSourceText();
    public LegacyBoardEndpointStatus EndpointStatus { get; set; } = new(true, LegacyBoardCrmStatus.Pending, 0, null);
    public string TradeDay { get; set; } = LegacyBoardStatusTextPresenter.BuildTodayTradeDay(DateTime.Today);
    public IReadOnlyList<HomeSnapshotHotItem> HotItems { get; set; } = Array.Empty<HomeSnapshotHotItem>();
    /// <summary>
    /// This is computed on each read, so it follows any later HotItems assignment.
    /// </summary>
    public bool HasHotItems => HotItems.Count > 0;

    /// <summary>
    /// When today is null, DateTime.Today is read at call time. Because Clear passes no date, it
    /// always stamps the current local date.
    /// </summary>
    public void ResetTexts(DateTime? today = null)
    {
        HeaderText = LegacyBoardStatusTextPresenter.BuildInitialHeaderText();
        SourceText = LegacyBoardStatusTextPresenter.BuildNotLoadedSourceText();
        TradeDay = LegacyBoardStatusTextPresenter.BuildTodayTradeDay(today ?? DateTime.Today);
    }

    public void ClearHotItems() => HotItems = Array.Empty<HomeSnapshotHotItem>();

    public void Clear()
    {
        ResetTexts();
        // This must stay identical to the EndpointStatus initializer; otherwise a cleared state
        // would differ from a freshly constructed one.
        EndpointStatus = new LegacyBoardEndpointStatus(true, LegacyBoardCrmStatus.Pending, 0, null);
        ClearHotItems();
    }
}
