/*
 * Checks how live-quote polling cadence follows the A-share session clock, and how status-bar
 * quotes format price and change. Cadence depends on three inputs: the watched entries, the
 * boolean passed as the second argument, and the local time. Each assertion varies one of these
 * against a fixed 10:00 morning.
 */
using Mivarel.Presentation;

namespace Mivarel.Tests;

// Live quote cadence, market-session clock and status-bar quotes.
public class MarketCadenceTests
{
    /// <summary>
    /// Shanghai uses the default category, while Board is an AShare entry whose code begins with
    /// BK.
    /// </summary>
    private static readonly IndexMarketEntry Shanghai = new("1A0001", "上证指数");
    private static readonly IndexMarketEntry Board = new("BK1041", "医疗器械", IndexMarketCategory.AShare);

    [Fact]
    public void Cadence_FollowsTheAshareSessionClock()
    {
        var morning = new DateTime(2024, 1, 5, 10, 0, 0);
        var lunch = new DateTime(2024, 1, 5, 12, 0, 0);

        // At 10:00 with both entries and the flag set to true, the expected cadence is per-second
        // granularity with a one-second interval.
        var open = IndexMarketQuoteTransportPresenter.ResolveCadence([Shanghai, Board], true, morning);
        Assert.Equal((true, IndexMarketQuoteTransportGranularity.Second, TimeSpan.FromSeconds(1)),
            (open.AnySessionOpen, open.FinestGranularity, open.Interval));
        // At 12:00, inside the midday break, the closed interval is expected. With the flag false,
        // the background interval is used even during the morning session.
        Assert.Equal(IndexMarketPollInterval.ClosedInterval,
            IndexMarketQuoteTransportPresenter.ResolveCadence([Shanghai], true, lunch).Interval);
        Assert.Equal(IndexMarketPollInterval.BackgroundInterval,
            IndexMarketQuoteTransportPresenter.ResolveCadence([Shanghai], false, morning).Interval);

        // Industry boards ("BK…") never take the live transport.
        Assert.Equal("1A0001", IndexMarketQuoteTransportPresenter.FilterOpenSessionCodesCsv([Shanghai, Board], morning));
        Assert.True(IndexMarketSessionTimeline.IsAsharePreOpen(new DateTime(2024, 1, 5, 9, 15, 0)));
        // Saturday 10:00 is inside the session hours but not a trading day.
        Assert.False(IndexMarketSessionTimeline.IsSessionOpen(Shanghai, new DateTime(2024, 1, 6, 10, 0, 0)));
        Assert.False(IndexMarketPollInterval.IsLiveTrading("pre-open break", false));
        Assert.True(IndexMarketPollInterval.IsLiveTrading("continuous", false));
    }

    [Fact]
    public void StatusBarQuote_SignedPercent_NoFakeZeroWithoutPrevClose()
    {
        // 3030 against a previous close of 3000 is a 30-point rise, formatted +1.00% with
        // direction 1. A zero previous close gives the --- placeholder and direction 0 instead of
        // a made-up 0%.
        Assert.Equal(("3030.00", "+1.00%", 1), StatusBarIndexQuoteTextPresenter.Format(3030, 3000));
        Assert.Equal(("3030.00", "---", 0), StatusBarIndexQuoteTextPresenter.Format(3030, 0));

        // A last price of 0 is expected to mark the quote as having no price, so it shows the
        // placeholder.
        var placeholder = StatusBarIndexQuoteMapPresenter.FromLastPrev(Shanghai, 0, 3000);
        Assert.False(placeholder.HasPrice);
        Assert.Equal("---", placeholder.LastText);
    }
}
