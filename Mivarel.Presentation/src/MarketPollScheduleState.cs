/*
 * Keeps the main window's market polling intervals and last-run timestamps as plain settable
 * properties, and Clear returns every one of them to its starting value.
 */
namespace Mivarel.Presentation;

/// <summary>Main-window market background poll clocks (UI thread only).</summary>
public sealed class MarketPollScheduleState
{
    public TimeSpan BoardGuzhiPollDesiredInterval { get; set; } = TimeSpan.FromMinutes(5);

    public TimeSpan IndexMarketPollDesiredInterval { get; set; } = UiTimingPresenter.Seconds2;

    /// <summary>
    /// MinValue marks that no run has been recorded yet; now minus MinValue is longer than any
    /// interval held here.
    /// </summary>
    public DateTimeOffset OfflinePackLastProbeUtc { get; set; } = DateTimeOffset.MinValue;

    public DateTimeOffset ListedFundLastQuotePollUtc { get; set; } = DateTimeOffset.MinValue;

    public DateTimeOffset IndexDailyRecoveryLastUtc { get; set; } = DateTimeOffset.MinValue;

    public string? ListedFundDailyCacheTradeDay { get; set; }

    public void Clear()
    {
        // These values repeat the property initializers above, so a changed default has to be
        // changed in both places.
        BoardGuzhiPollDesiredInterval = TimeSpan.FromMinutes(5);
        IndexMarketPollDesiredInterval = UiTimingPresenter.Seconds2;
        OfflinePackLastProbeUtc = DateTimeOffset.MinValue;
        ListedFundLastQuotePollUtc = DateTimeOffset.MinValue;
        IndexDailyRecoveryLastUtc = DateTimeOffset.MinValue;
        ListedFundDailyCacheTradeDay = null;
    }
}
