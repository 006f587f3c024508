/*
 * Checks the chart mapping helpers: candles placed in equal horizontal slots and marked up or
 * down, hit-testing of an x position, and conversion between screen y and price for the crosshair.
 * It also checks range statistics over a clamped bar span. The shared Bars pair has one rising bar
 * and one falling bar.
 */
using Mivarel.Presentation;

namespace Mivarel.Tests;

// Chart geometry, crosshair and range statistics.
public class MarketChartTests
{
    private static readonly IndexMarketOhlcBar[] Bars =
    [
        new("2024-01-04", 100, 110, 90, 105, 98, 10, 100),
        new("2024-01-05", 105, 120, 100, 100, 105, 20, 200),
    ];

    [Fact]
    public void MapCandles_SlotsAndUpDown_HitTestFindsBar()
    {
        // Two bars across a width of 200 give 100-pixel slots, so the centers are at 50 and 150.
        // The first bar closes at 105 above its 100 open and is up; the second closes at 100 below
        // 105 and is down.
        var chart = IndexMarketCandleMapper.MapCandles(Bars, 200, 100);

        Assert.True(chart.HasData);
        Assert.Equal([50d, 150d], chart.Candles.Select(c => c.CenterX));
        Assert.Equal([true, false], chart.Candles.Select(c => c.IsUp));
        Assert.All(chart.Candles, c => Assert.True(c.HighY < c.BodyTopY && c.BodyTopY + c.BodyHeight <= c.LowY));
        Assert.True(chart.MinValue < 90 && chart.MaxValue > 120);

        Assert.Equal(1, IndexMarketCandleMapper.HitTestIndex(120, 2, 200));
        // Reserving eight empty slots on the right narrows each candle slot, so x 190 lands in the
        // empty area and returns -1.
        Assert.Equal(-1, IndexMarketCandleMapper.HitTestIndex(190, 2, 200, rightEmptySlots: 8));
        Assert.False(IndexMarketCandleMapper.MapCandles([], 200, 100).HasData);
    }

    [Fact]
    public void Crosshair_MapsScreenYToPrice()
    {
        // With 200 pixels spanning 3000 to 3100, y 50 is a quarter of the way down from the top,
        // so 3100 minus 25 gives 3075. The reverse call maps 3075 back to 50.
        Assert.Equal(3075, IndexMarketCrosshairPresenter.ResolvePlotValueFromY(50, 200, 3000, 3100), 6);
        Assert.Equal(50, IndexMarketCrosshairPresenter.ResolvePlotYFromValue(3075, 200, 3000, 3100), 6);
        Assert.Equal("3075.00", IndexMarketCrosshairPresenter.FormatMainCrosshairAxisLabel(IndexMarketChartMode.Daily, 3075, null));
    }

    [Fact]
    public void RangeStats_SingleBar_ChangeAmplitudeUpBars()
    {
        IndexMarketOhlcBar[] bars = [new("2024-01-05", 100, 108, 97, 105, 99, 1, 1)];

        var stats = IndexMarketRangeStatsPresenter.Compute(bars, 0, 0)!;

        // Change is close 105 against open 100, which is 5%. Amplitude is high 108 minus low 97
        // over the 100 open, which is 11%.
        Assert.Equal(5, stats.ChangePercent, 6);
        Assert.Equal(11, stats.AmplitudePercent, 6);
        Assert.Equal(1, stats.UpBars);
        Assert.Null(IndexMarketRangeStatsPresenter.Compute([], 0, 0));
    }

    [Fact]
    public void RangeStats_IndicesClamped_ZeroOpenUsesPrevClose()
    {
        IndexMarketOhlcBar[] bars =
        [
            new("2024-01-04", 0, 110, 90, 105, 100, 1, 1),
            new("2024-01-05", 105, 120, 100, 110, 105, 1, 1),
        ];

        // Indices 5 and -3 are clamped to the two-bar span. The first open is 0, so previous close
        // 100 is the base: close 110 gives +10%, and 120 minus 90 gives 30% amplitude.
        var stats = IndexMarketRangeStatsPresenter.Compute(bars, 5, -3)!;

        Assert.Equal(2, stats.BarCount);
        Assert.Equal(10, stats.ChangePercent, 6);
        Assert.Equal(30, stats.AmplitudePercent, 6);
    }
}
