/*
 * Checks three things: grouping of daily OHLC bars into weekly and monthly candles, bucketing of
 * intraday prices with cumulative volumes into minute candles, and mapping of period kinds to data
 * sources and loading captions. The Day helper derives each bar's amount as ten times its volume.
 */
using Mivarel.Presentation;

namespace Mivarel.Tests;

// OHLC candles per period.
public class MarketCandleTests
{
    private static IndexMarketOhlcBar Day(string date, double open, double high, double low, double close, double prev, double vol) =>
        new(date, open, high, low, close, prev, vol, vol * 10);

    [Fact]
    public void AggregateWeekly_OneBarPerIsoWeek_LabelledWithLastDay()
    {
        // The bad-date row sits inside the first week to show that a bar whose date cannot be
        // parsed is dropped without breaking the grouping. The last row begins the next ISO week.
        var daily = new[]
        {
            Day("2024-01-01", 10, 11, 9, 10.5, 9.8, 100),
            Day("2024-01-02", 10.5, 12, 10, 11, 10.5, 100),
            Day("2024-01-03", 11, 13, 10.5, 12, 11, 100),
            Day("bad-date", 99, 99, 1, 99, 99, 999),
            Day("2024-01-04", 12, 12.5, 8, 9, 12, 100),
            Day("2024-01-05", 9, 10, 8.5, 9.5, 9, 100),
            Day("2024-01-08", 9.5, 10, 9, 9.8, 9.5, 50),
        };

        var weekly = IndexMarketOhlcAggregator.AggregateWeekly(daily);

        Assert.Equal(2, weekly.Count);
        var w1 = weekly[0];
        Assert.Equal("2024-01-05", w1.TradeDate);
        // Open and PrevClose come from the week's first valid day, giving 10 and 9.8. High 13 and
        // low 8 are the extremes over the five valid days, and close 9.5 is the last day's close.
        Assert.Equal(10, w1.Open);
        Assert.Equal(9.8, w1.PrevClose);
        Assert.Equal(13, w1.High);
        Assert.Equal(8, w1.Low);
        Assert.Equal(9.5, w1.Close);
        Assert.Equal(500, w1.Volume); // the unparseable bar is skipped
        Assert.Equal("2024-01-08", weekly[1].TradeDate);

        var monthly = IndexMarketOhlcAggregator.AggregateMonthly(daily);
        // Every valid day falls in the same month, so monthly aggregation yields one bar.
        Assert.Single(monthly);
        Assert.Empty(IndexMarketOhlcAggregator.AggregateWeekly([]));
    }

    [Fact]
    public void AggregateMinuteK_BucketsTradingMinutes_VolumesFromCumulative()
    {
        // 09:30, 09:31, 09:32 (bucket 0), 09:35 (bucket 1); 12:00 is outside the session.
        var bars = IndexMarketOhlcAggregator.AggregateMinuteK(
            "2024-01-05",
            prices: [10, 12, 9, 11, 50],
            minuteKeys: [930, 931, 932, 935, 1200],
            volumes: [100, 150, 200, 260, 999],
            amounts: [1, 1, 1, 1, 1],
            prevClose: 9.5,
            bucketMinutes: 5);

        // Volumes are cumulative, so each bucket's volume is its last cumulative value minus the
        // previous bucket's. Bucket 0 ends at 200, and bucket 1 gives 260 minus 200, which is 60.
        Assert.Equal(2, bars.Count);
        Assert.Equal("2024-01-05 09:30", bars[0].TradeDate);
        Assert.Equal((10d, 12d, 9d, 9d, 9.5d), (bars[0].Open, bars[0].High, bars[0].Low, bars[0].Close, bars[0].PrevClose));
        Assert.Equal(200, bars[0].Volume);
        Assert.Equal("2024-01-05 09:35", bars[1].TradeDate);
        // The second bucket's PrevClose chains to the first bucket's close of 9 rather than the
        // day's prevClose.
        Assert.Equal(9, bars[1].PrevClose);
        Assert.Equal(60, bars[1].Volume);
    }

    [Fact]
    public void BuildIntradayBars_WithoutVolumes_BuildsZeroVolumeBars()
    {
        var bars = IndexMarketOhlcAggregator.BuildIntradayBars(
            "2024-01-05", [10, 12], [930, 931], volumes: [], amounts: [], prevClose: 9.5);

        // Empty volume and amount arrays give zero volumes. The second bar's PrevClose chains to
        // the first bar's price of 10.
        Assert.Equal([0d, 0d], bars.Select(b => b.Volume));
        Assert.Equal(10, bars[1].PrevClose);
    }

    [Fact]
    public void PeriodCatalog_MinuteKindsUseMinuteSource()
    {
        Assert.Equal(IndexMarketPeriodDataFamily.MinuteSource, IndexMarketPeriodCatalog.GetDataFamily(IndexMarketPeriodKind.Min15));
        Assert.Equal(IndexMarketPeriodDataFamily.DailySource, IndexMarketPeriodCatalog.GetDataFamily(IndexMarketPeriodKind.Weekly));
        Assert.Equal(15, IndexMarketPeriodCatalog.GetMinuteBucket(IndexMarketPeriodKind.Min15));
        // An empty minute-candle load shows the minute caption, an empty daily load the empty-daily one.
        Assert.Equal(IndexMarketLoadingPresenter.MinuteLoading,
            IndexMarketLoadingPresenter.ResolveOverlayText(true, false, true, IndexMarketPeriodKind.Min15));
        Assert.Equal(IndexMarketLoadingPresenter.DailyEmpty,
            IndexMarketLoadingPresenter.ResolveOverlayText(true, false, true, IndexMarketPeriodKind.Weekly));
    }
}
