/*
 * Tests the NAV read service over the locally installed store. A fake resolver supplies the
 * active-version context and a fake hot-history store supplies rows for one fund. The service
 * resolves as-of unit NAVs, NAV series, previous NAV dates and the history board from them. It
 * answers empty or with a hint for bad input, and reports an uninstalled store as unavailable.
 */
using Mivarel.Application;
using Mivarel.Application.NavStore;
using Mivarel.Domain.NavStore;

namespace Mivarel.Tests;

// NavStoreReadService reading the local installed store through the active version.
public class NavChromeNavStoreTests
{
    /// <summary>
    /// The resolver returns the context it was given, without any file access.
    /// </summary>
    private sealed class FakeResolver(NavStoreVersionContext context) : INavActiveVersionResolver
    {
        public Task<NavStoreVersionContext> ResolveAsync(CancellationToken cancellationToken) => Task.FromResult(context);
    }

    private sealed class FakeHistory : INavHotHistoryStore
    {
        public Task<IReadOnlyList<FundNavHistoryRow>> ListByFundAsync(string fundCode, int? fromTradeDate, int? toTradeDate, CancellationToken cancellationToken)
        {
            // Only 000001 has history, two rows with unit NAVs scaled by 1,000,000.
            IReadOnlyList<FundNavHistoryRow> rows = fundCode == "000001"
                ? new[] { new FundNavHistoryRow("000001", 20240103, 1_000_000, null, null, 1, 0), new FundNavHistoryRow("000001", 20240105, 1_020_000, null, null, 1, 0) }
                : Array.Empty<FundNavHistoryRow>();
            return Task.FromResult(rows);
        }

        public Task<IReadOnlyList<FundMoneyNavHistoryRow>> ListMoneyByFundAsync(string fundCode, int? fromTradeDate, int? toTradeDate, CancellationToken cancellationToken)
            => Task.FromResult<IReadOnlyList<FundMoneyNavHistoryRow>>(Array.Empty<FundMoneyNavHistoryRow>());

        /// <summary>
        /// Money funds never have a previous row in these tests.
        /// </summary>
        public bool TryGetMoneyPrevious(string fundCode, int latestTradeDate, out int prevTradeDate, out long? prevMwfsy, out long? prevQrnhsyl)
        {
            prevTradeDate = 0;
            prevMwfsy = null;
            prevQrnhsyl = null;
            return false;
        }
    }

    /// <summary>
    /// The tests pass null! for three dependencies and use the hot-history factory. The context
    /// carries the given availability and its hint text, and the router spreads codes over 64
    /// shards.
    /// </summary>
    private static NavStoreReadService Service(NavStoreAvailabilityKind kind) =>
        new(
            new FakeResolver(new NavStoreVersionContext(new NavStoreAvailability(kind, "未安装净值包"), "/d", "v1", "/d/v1", null, null, "/d/v1/hist")),
            null!, null!, null!, null,
            new Fnv1aNavShardRouter(64),
            new NavBoardPresenter(),
            hotHistoryFactory: _ => new FakeHistory());

    [Fact]
    public async Task ReadsUnitNavAsOfDateAndSeriesFromInstalledHistory()
    {
        var service = Service(NavStoreAvailabilityKind.Ready);

        var asOf = await service.ResolveUnitNavAsOfAsync(new[] { "000001", " ", "999999" }, 20240104, CancellationToken.None);
        // The as-of value is the latest row on or before the date: the row dated before it gives
        // 1_000_000 → 1.0. The blank and unknown codes are left out.
        Assert.Equal(new Dictionary<string, decimal> { ["000001"] = 1.0m }, asOf);

        var series = await service.LoadUnitNavSeriesAsync(" 000001 ", 0, 99999999, CancellationToken.None);
        // The code is trimmed before lookup, and the scaled NAVs convert as 1_020_000 → 1.02.
        Assert.Equal(new[] { (20240103, 1.0m), (20240105, 1.02m) }, series);

        // The previous NAV date is the nearest history date before the stat date.
        Assert.Equal(20240103, await service.ResolvePreviousNavDateAsync(new[] { "000001" }, 20240105, CancellationToken.None));
        // A stat date after all history resolves to the latest history date.
        Assert.Equal(20240105, await service.ResolvePreviousNavDateAsync(new[] { "000001" }, 20240108, CancellationToken.None));

        // Harmless mistakes: an as-of date before 1900 or a blank code give empty answers.
        Assert.Empty(await service.ResolveUnitNavAsOfAsync(new[] { "000001" }, 1899, CancellationToken.None));
        Assert.Empty(await service.LoadUnitNavSeriesAsync("  ", 0, 99999999, CancellationToken.None));
        // An empty fund code returns the select-a-fund hint instead of a board.
        Assert.Equal(NavBoardCopyPresenter.SelectFundForHistory, (await service.LoadFundHistoryBoardAsync("", null, 0, 99999999, CancellationToken.None)).HintText);
    }

    [Fact]
    public async Task NotInstalledStore_GivesUnavailableBoard_AndSqliteFallbackNeedsFactories()
    {
        var board = await Service(NavStoreAvailabilityKind.Unavailable).LoadFundHistoryBoardAsync("000001", "A", 0, 99999999, CancellationToken.None);
        Assert.Equal(NavBoardAvailability.Unavailable, board.Availability);
        // The hint text comes straight from the resolved availability.
        Assert.Equal("未安装净值包", board.HintText);

        // Turning on the SQLite fallback without its factories fails at construction.
        Assert.Throws<ArgumentException>(() => new NavStoreReadService(
            new FakeResolver(null!), null!, null!, null!, null, new Fnv1aNavShardRouter(64), new NavBoardPresenter(),
            allowSqliteHotPathFallback: true));
    }
}
