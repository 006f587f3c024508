namespace Mivarel.Presentation;

/// <summary>
/// Plain-data paint throttle state for the index market detail snapshot apply path.
/// The caller holds the state on its own page object.
/// </summary>
public sealed class IndexMarketPaintThrottleState
{
    /// <summary>
    /// <c>LastTradeDay</c>: trade day of the most recently applied snapshot.
    /// </summary>
    public string LastTradeDay { get; set; } = string.Empty;

    /// <summary>
    /// <c>LastPaintTick</c>: tick at which the chart last painted.
    /// </summary>
    public long LastPaintTick { get; set; }

    /// <summary>
    /// <c>LastTabSwitchTick</c>: tick at which the user last switched tabs.
    /// </summary>
    public long LastTabSwitchTick { get; set; }

    /// <summary>
    /// Resets every field to construction defaults.
    /// </summary>
    public void Clear()
    {
        // Resetting the trade day to empty means the next snapshot's trade day always counts as
        // new, unless that trade day is itself empty.
        LastTradeDay = string.Empty;
        // Zero ticks make any later tick look long after the last paint and tab switch.
        LastPaintTick = 0;
        LastTabSwitchTick = 0;
    }
}
