/*
 * Tests the index daily-bar cache: merging cached and newly fetched bars by trade date, and the
 * date an incremental fetch starts from. It also checks that an empty older page is remembered
 * across loads of one code, and how the latest closed trading day is taken from cached bars and
 * the market state.
 */
using System.Reflection;
using Mivarel.Application.AppNode;
using Mivarel.Application.Market;
using Mivarel.Presentation;

namespace Mivarel.Tests;

// Daily-cache merge, incremental from-date and the last closed trading day.
public class MarketHistoryTests
{
    private static MarketDailyBar Bar(string date, double close) => new("1A0001", date, close, close, close, close, close, 1, 1);

    [Fact]
    public void MergeByTradeDate_DeltaWins_DatesNormalised_BadDatesDropped()
    {
        // The delta's 20240103 is normalised to 2024-01-03 and its close of 12 replaces the cached
        // 11; the garbage date is dropped.
        var merged = IndexDailyCacheMerger.MergeByTradeDate(
            [Bar("2024-01-02", 10), Bar("2024-01-03", 11), Bar("garbage", 99)],
            [Bar("20240103", 12)]);

        Assert.Equal(["2024-01-02", "2024-01-03"], merged.Select(b => b.TradeDate));
        Assert.Equal(12, merged[1].Close);
        // The from date 2023-12-04 lies before the last merged bar, so the incremental fetch
        // reaches back over cached days; with no bars, it is the given date itself.
        Assert.Equal("2023-12-04", IndexDailyCacheMerger.ResolveIncrementalFromDate(merged, "2024-01-05"));
        Assert.Equal("2024-01-05", IndexDailyCacheMerger.ResolveIncrementalFromDate([], "2024-01-05"));
    }

    [Fact]
    public void OlderPageLoad_KeepsTheEmptyFrontierAcrossLoadsOfOneCode()
    {
        var state = new IndexDailyOlderPageLoadState();
        state.Begin("1A0001");
        state.NoteEmptyOlderTip("2020-01-02");
        state.End();

        // A lower-case code still counts as the same code, so the frontier and the skip count
        // survive; a different code starts again from empty and zero.
        state.Begin("1a0001");
        Assert.Equal(("2020-01-02", 1), (state.EmptyFrontierTradeDate, state.EmptySkipCount));
        state.End();

        state.Begin("399001");
        Assert.Equal((string.Empty, 0), (state.EmptyFrontierTradeDate, state.EmptySkipCount));
    }

    [Fact]
    public async Task LatestClosedDay_FromCache_SkipsUnsettledTradeDay()
    {
        var cache = new FakeDailyCache { ["1A0001"] = [Bar("2024-01-04", 10), Bar("2024-01-05", 11)] };
        // The market state for 2024-01-05 is trading, so that day's cached bar is passed over for
        // 2024-01-04. With no state, the newest bar's day, 20240105, is picked.
        var api = FakeApi.Create(new MarketStateSnapshot("2024-01-05", "trading", false, 1, ""));

        var day = await MarketTradingDayResolver.ResolveLatestClosedShanghaiDayYyyymmddAsync(
            cache, api, _ => Task.FromResult("token"), CancellationToken.None);

        Assert.Equal(20240104, day);
        Assert.Equal(20240105, MarketTradingDayResolver.TryPickLatestClosedDayYmd(cache["1A0001"], null));
    }

    private sealed class FakeDailyCache : Dictionary<string, IReadOnlyList<MarketDailyBar>>, IIndexDailyCacheStore
    {
        public bool TryLoad(string code, out IReadOnlyList<MarketDailyBar> bars) => TryGetValue(code, out bars!);
        public void Save(string code, IReadOnlyList<MarketDailyBar> bars) => this[code] = bars;
        public void InvalidateAll() => Clear();
    }

    // Answers GetMarketStateAsync only; any other call of the shell's API client fails the test.
    public class FakeApi : DispatchProxy
    {
        private MarketStateSnapshot _state = null!;

        public static IAppNodeApiClient Create(MarketStateSnapshot state)
        {
            // The proxy object is an instance of FakeApi, so the cast reaches its field to set the
            // snapshot.
            var api = DispatchProxy.Create<IAppNodeApiClient, FakeApi>();
            ((FakeApi)(object)api)._state = state;
            return api;
        }

        /// <summary>
        /// The snapshot is wrapped in a completed task to match the async method's return type.
        /// </summary>
        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args) =>
            targetMethod?.Name == nameof(IAppNodeApiClient.GetMarketStateAsync)
                ? Task.FromResult(_state)
                : throw new InvalidOperationException("unexpected call " + targetMethod?.Name);
    }
}
