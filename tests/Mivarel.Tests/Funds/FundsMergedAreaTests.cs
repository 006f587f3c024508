/*
 * Checks three fund-detail helpers against small hand-built inputs. Splice series are aligned onto
 * the main chart dates, the estimate curve is trimmed to a 24-hour window, and a keypad index is
 * built from a fake catalog and then filtered by typed letters. Each test builds its own data, so
 * the tests share no state.
 */
using Mivarel.Application.Funds;
using Mivarel.Presentation;

namespace Mivarel.Tests;

/// <summary>Splice alignment, estimate window and keypad index (files that need the index-market helpers).</summary>
public class FundsMergedAreaTests
{
    [Fact]
    public void Splice_series_align_to_the_main_dates_and_a_series_outside_the_window_shows_nothing()
    {
        DateTime[] baseDates = [new(2024, 1, 3), new(2024, 1, 4), new(2024, 1, 5)];
        var inside = new FundDetailTrendSplicePresenter.SpliceSeries("110011", "易方达中小盘", 1,
            [new DateTime(2024, 1, 3), new DateTime(2024, 1, 5)], [2.0, 2.2]);
        var outside = new FundDetailTrendSplicePresenter.SpliceSeries("000300", "沪深300", 2,
            [new DateTime(2024, 2, 1)], [3500.0], FundSpliceSeriesKind.Index);

        // The inside series has no point on the middle base date. The expected values show that
        // date carrying the 2.0 forward from the day before rather than leaving a gap.
        var aligned = FundDetailTrendSplicePresenter.BuildAlignedDisplaySegments(baseDates, 0, 3, 0, [inside], percentMode: false);
        Assert.Equal([2.0, 2.0, 2.2], aligned.Single().DisplayValues);

        // The index series has only a February date, which is outside the three January base
        // dates. Even in percent mode, the result is expected to hold no displayable point.
        var none = FundDetailTrendSplicePresenter.BuildAlignedDisplaySegments(baseDates, 0, 3, 0, [outside], percentMode: true);
        Assert.False(FundDetailTrendSplicePresenter.HasAnyDisplayPoint(none));
        Assert.False(FundDetailTrendSplicePresenter.HasAnyDisplayPoint([]));
    }

    [Fact]
    public void Estimate_curve_for_a_24_hour_market_keeps_only_the_last_24_hours()
    {
        var points = new List<FundGuZhiTrendPoint>
        {
            new(new DateTime(2024, 1, 4, 10, 0, 0), 1.01, 0.1),
            new(new DateTime(2024, 1, 5, 10, 0, 0), 1.02, 0.2),
        };

        // With the clock at 12:00 on the second day, the point from 26 hours earlier falls outside
        // the 24-hour window. Only the 10:00 point of the same day is expected to remain.
        var window = FundDetailGuZhiTrendPresenter.FilterToContinuousWindow(points, "spot24h", new DateTime(2024, 1, 5, 12, 0, 0));

        Assert.Equal([new DateTime(2024, 1, 5, 10, 0, 0)], window.Select(p => p.Time));
        Assert.Empty(FundDetailGuZhiTrendPresenter.FilterToContinuousWindow([], "spot24h", DateTime.Now));
    }

    [Fact]
    public void Keypad_index_lists_catalog_funds_in_code_order_with_pinyin_keys()
    {
        var catalog = new FundsFakeCatalog(new()
        {
            ["110011"] = ("易方达中小盘", "混合型"),
            ["000001"] = ("华夏成长", "混合型"),
        });

        // The catalog is filled with 110011 first, but the expected output is sorted by code, so
        // 000001 comes first. Typing lowercase hx is expected to match the uppercase key HXCZ.
        var entries = FundKeypadIndexBuilder.Build(catalog, name => name == "华夏成长" ? "HXCZ" : "YFDZXP");

        Assert.Equal(["000001", "110011"], entries.Select(e => e.Code));
        Assert.Equal(["000001"], FundKeypadFilterPresenter.Filter(entries, "hx").Select(e => e.Code));
    }
}
