/*
 * Checks account jobs that work on deal journals and remote account data: statistics from a local
 * journal with money-fund carry, AccountService read models with retry and partial failure, the
 * three-way deal merge and its conflict choices, and the what-if profit simulation. The classes
 * here implement IMoneyCarryProjector and IAccountApiClient so the code under test runs without a
 * network, and each test builds its own journal through the Deal helper.
 */
using Mivarel.Application.Accounts;

namespace Mivarel.Tests;

public class AccountJobsTests
{
    /// <summary>
    /// Builds a deal record with the type code first, zero for the two decimals after share, an
    /// optional NAV and a remark.
    /// </summary>
    private static LegacyAccountDealRecord Deal(int type, int id, string code, int date, decimal amount, decimal share, decimal? nav = null, string remark = "")
        => new(type, id, code, date, amount, share, 0m, 0m, nav, Remark: remark);

    /// <summary>货基结转：按日万份收益复利推算份额（调用方提供的投影）。</summary>
    private sealed class DailyCarryProjector : IMoneyCarryProjector
    {
        public bool TryProjectShare(string fundCode, int anchorYmd, decimal anchorShare, int targetYmd, out decimal projectedShare)
        {
            // Only fund 000009 is projected, under a daily rule with a yield of 1.0 on 20240104
            // and on 20240105; other funds keep their anchor share.
            projectedShare = fundCode == "000009"
                ? MoneyCarryOverCalculator.ProjectShare(anchorShare, anchorYmd, targetYmd, MoneyCarryRule.Parse("daily", null, null),
                    new[] { new MoneyCarryDailyYield(20240104, 1.0), new MoneyCarryDailyYield(20240105, 1.0) })
                : anchorShare;
            // Returns true only for 000009.
            return fundCode == "000009";
        }

        public bool TryGetLatestSevenDayAnnualized(string fundCode, out decimal annualizedPct)
        {
            annualizedPct = 0m;
            return false;
        }
    }

    [Fact]
    public void StatsFromDealJournal_WithMoneyFundCarry()
    {
        // A cash deposit of 10000 (type 51, no share), then purchases of 1000 and 2000 at NAV 1.0.
        var account = new LegacyAccountFileAccount("测试", 1, 0, new[]
        {
            Deal(51, 1, "", 20240102, 10000m, 0m),
            Deal(2, 2, "000001", 20240103, 1000m, 1000m, 1.0m),
            Deal(2, 3, "000009", 20240103, 2000m, 2000m, 1.0m),
        });
        // The same NAV map is passed as the latest NAVs and is also returned by the lookup
        // function, whatever its argument.
        var navs = new Dictionary<string, decimal> { ["000001"] = 1.2m, ["000009"] = 1.0m };

        var stats = LegacyAccountStatCalculator.Calculate(account, navs, _ => navs,
            latestNavDateYyyymmdd: 20240105, moneyCarryProjector: new DailyCarryProjector());

        // 2000 × 1.0001² = 2000.40 shares; 1000 × 1.2 = 1200.
        Assert.Equal(20240105, stats.StatDate);
        // Cash is the deposit less both purchases: 10000 − 1000 − 2000 = 7000.
        Assert.Equal(7000m, stats.CashBalance);
        Assert.Equal(3200.40m, stats.FundMarketValue);
        // Total cost is the 10000 deposited, so profit is 3200.40 + 7000 − 10000 = 200.40.
        Assert.Equal(10000m, stats.TotalCost);
        Assert.Equal(200.40m, stats.TotalProfit);
        Assert.Equal(0.40m, stats.Holdings.Single(h => h.FundCode == "000009").AutoCarryDelta);
        Assert.NotNull(stats.EquityCurve);
        // The most recent deal, id 3, comes first with a D prefix.
        Assert.Equal("D3", stats.RecentTransactions![0].TransactionId);
    }

    private sealed class FakeAccountApi : IAccountApiClient
    {
        /// <summary>
        /// Counts snapshot calls so tests can check whether a retry happened.
        /// </summary>
        public int SnapshotCalls;
        /// <summary>
        /// When set, only the first snapshot call throws it, and later calls succeed.
        /// </summary>
        public Exception? FirstSnapshotFailure;

        public Task<AccountSnapshot> GetAccountSnapshotAsync(string accessToken, CancellationToken cancellationToken)
        {
            // The post-increment compares the old count, so only call number zero can throw.
            if (SnapshotCalls++ == 0 && FirstSnapshotFailure is not null)
                throw FirstSnapshotFailure;
            return Task.FromResult(new AccountSnapshot("v1", 100m, 40m, 5m, "2024-01-05", "t1"));
        }

        /// <summary>
        /// Positions always fail, so the tests can check that the read model degrades instead of
        /// failing as a whole.
        /// </summary>
        public Task<IReadOnlyList<AccountPositionItem>> GetAccountPositionsAsync(string accessToken, CancellationToken cancellationToken)
            => throw new InvalidOperationException("positions down");

        public Task<IReadOnlyList<AccountTransactionItem>> GetAccountTransactionsAsync(string accessToken, int pageNo, int pageSize, CancellationToken cancellationToken)
            => Task.FromResult<IReadOnlyList<AccountTransactionItem>>(new[] { new AccountTransactionItem("T1", "BUY", "000001", "x", 10m, 10m, "2024-01-05", "CONFIRMED") });

        public Task<AccountReportSummary> GetAccountReportSummaryAsync(string accessToken, string startDate, string endDate, CancellationToken cancellationToken) => throw new NotSupportedException();
        public Task<IReadOnlyList<AccountReportTimelineItem>> GetAccountReportTimelineAsync(string accessToken, string startDate, string endDate, CancellationToken cancellationToken) => throw new NotSupportedException();
        public Task<AccountWriteResult> AddFavoriteAsync(string accessToken, AccountWriteRequest request, CancellationToken cancellationToken) => throw new NotSupportedException();
        public Task<AccountWriteResult> RemoveFavoriteAsync(string accessToken, AccountWriteRequest request, CancellationToken cancellationToken) => throw new NotSupportedException();
        public Task<IReadOnlyList<AccountFavoriteItem>> ListFavoritesAsync(string accessToken, CancellationToken cancellationToken) => throw new NotSupportedException();
        public Task<AccountWriteResult> UpdatePreferencesAsync(string accessToken, AccountWriteRequest request, CancellationToken cancellationToken) => throw new NotSupportedException();
    }

    [Fact]
    public async Task OverviewReadModel_RetriesSnapshotOn503_AndDegradesPositions()
    {
        var api = new FakeAccountApi { FirstSnapshotFailure = new HttpRequestException("busy", null, System.Net.HttpStatusCode.ServiceUnavailable) };

        var model = await new AccountService(api).LoadOverviewReadModelAsync(" tok ", CancellationToken.None);

        // A 503 on the first snapshot call is retried once, and the second call succeeds even
        // though the token has surrounding spaces.
        Assert.Equal(2, api.SnapshotCalls);
        Assert.Equal(100m, model.Snapshot.TotalAsset);
        // The failed positions call leaves an empty list, while transactions still load.
        Assert.Empty(model.Positions);
        Assert.Single(model.Transactions);
    }

    [Fact]
    public async Task ReadModel_DoesNotRetryClientErrors_AndRejectsBlankToken()
    {
        var api = new FakeAccountApi { FirstSnapshotFailure = new HttpRequestException("nf", null, System.Net.HttpStatusCode.NotFound) };
        var service = new AccountService(api);

        // A 404 is not retried: the exception propagates after one call.
        await Assert.ThrowsAsync<HttpRequestException>(() => service.LoadOverviewReadModelAsync("tok", CancellationToken.None));
        Assert.Equal(1, api.SnapshotCalls);
        await Assert.ThrowsAsync<ArgumentException>(() => service.LoadReadModelAsync(" ", 1, 20, CancellationToken.None));
    }

    [Fact]
    public void ThreeWayMerge_TakesOneSidedEdit_AndRaisesConflictWhenBothChanged()
    {
        var d = Deal(2, 5, "000001", 20240103, 1000m, 1000m, 1.0m);
        var tombstones = new HashSet<string>();

        // The three journals are base, local and remote; only the second differs from the first,
        // so its remark edit is taken without a conflict.
        var oneSided = LegacyAccountDealThreeWayMerger.Merge(7, "acc", new[] { d }, new[] { d with { Remark = "x" } }, new[] { d }, tombstones);
        Assert.Empty(oneSided.Conflicts);
        Assert.Equal("x", Assert.Single(oneSided.MergedDeals).Remark);
        // Merged deals are renumbered, so the single deal with id 5 comes out as id 1.
        Assert.Equal(1, oneSided.MergedDeals[0].DealId);

        // Both sides changed the remark differently, which gives one conflict keyed c7_1; choosing
        // KeepRemote then takes the remote remark.
        var both = LegacyAccountDealThreeWayMerger.Merge(7, "acc", new[] { d }, new[] { d with { Remark = "L" } }, new[] { d with { Remark = "R" } }, tombstones);
        var conflict = Assert.Single(both.Conflicts);
        Assert.Equal("c7_1", conflict.ConflictId);
        var resolved = LegacyAccountDealThreeWayMerger.ApplyConflictChoices(both,
            new Dictionary<string, AccountDealConflictChoice> { ["c7_1"] = AccountDealConflictChoice.KeepRemote });
        Assert.Equal("R", Assert.Single(resolved).Remark);
    }

    [Fact]
    public void ThreeWayMerge_KeepsRelatedLinks_AcrossSidesAndConflicts()
    {
        var a = Deal(2, 1, "000001", 20240103, 1000m, 1000m, 1.0m);
        var b = Deal(3, 2, "000001", 20240105, 500m, 500m, 1.0m) with { RelatedDealId = 1 };
        var tombstones = new HashSet<string>();

        // Remote numbers its own deals: its new deal c takes id 1, which is a's id locally.
        var c = Deal(2, 1, "000002", 20240102, 300m, 300m, 1.0m);
        // Remote ids differ from local ones for the same deals, and the merge must still point b's
        // link at a's merged id.
        var merged = LegacyAccountDealThreeWayMerger.Merge(7, "acc", new[] { a, b }, new[] { a, b },
            new[] { c, a with { DealId = 2 }, b with { DealId = 3, RelatedDealId = 2 } }, tombstones).MergedDeals;
        Assert.Equal(merged.Single(d => d.DealType == 2 && d.FundCode == "000001").DealId, merged.Single(d => d.DealType == 3).RelatedDealId);

        // a is in conflict, so it is missing from MergedDeals until the choice is applied.
        var both = LegacyAccountDealThreeWayMerger.Merge(7, "acc", new[] { a, b }, new[] { a with { Remark = "L" }, b }, new[] { a with { Remark = "R" }, b }, tombstones);
        // An empty choice map still returns both the conflicting deal and the clean one, with the
        // link intact.
        var resolved = LegacyAccountDealThreeWayMerger.ApplyConflictChoices(both, new Dictionary<string, AccountDealConflictChoice>());
        Assert.Equal(resolved.Single(d => d.DealType == 2).DealId, resolved.Single(d => d.DealType == 3).RelatedDealId);
    }

    [Fact]
    public void NewRemoteDealDeletedLocally_IsDropped()
    {
        var remoteOnly = Deal(2, 9, "000002", 20240104, 500m, 500m, 1.0m);
        // The tombstone set holds the content key of the remote-only deal, which marks it as
        // deleted locally.
        var tombstones = new HashSet<string> { LegacyAccountDealContentKey.Build(remoteOnly) };

        var merge = LegacyAccountDealThreeWayMerger.Merge(7, "acc", Array.Empty<LegacyAccountDealRecord>(),
            Array.Empty<LegacyAccountDealRecord>(), new[] { remoteOnly }, tombstones);

        // A tombstoned deal that arrives new from remote is not brought back.
        Assert.Empty(merge.MergedDeals);
        Assert.Throws<ArgumentNullException>(() => LegacyAccountDealThreeWayMerger.Merge(7, "acc", null!, null!, new[] { remoteOnly }, tombstones));
    }

    [Fact]
    public void WhatIfPurchase_ReportsHoldingProfit()
    {
        // 1000 shares bought at 1.0 and valued at NAV 1.1 give a market value of 1100, a profit of
        // 100 and a cost NAV of 1.0.
        var result = DealWhatIfCalculator.Simulate(new[] { Deal(2, 1, "000001", 20240103, 1000m, 1000m, 1.0m) },
            "000001", "测试基金", 1.1m, 20240110);

        Assert.Null(result.ErrorMessage);
        Assert.Equal(1000m, result.Profit.HoldShare);
        Assert.Equal(1100m, result.Profit.HoldMarketValue);
        Assert.Equal(100m, result.Profit.Profit);
        Assert.Equal(1.0m, result.Profit.CostNav);
        Assert.Single(result.Deals);
    }

    [Fact]
    public void WhatIfWithoutDeals_ReturnsMessage()
    {
        // An empty journal returns the no-trades message and a zero holding rather than throwing.
        var result = DealWhatIfCalculator.Simulate(Array.Empty<LegacyAccountDealRecord>(), "000001", "x", 1m, 20240105);

        Assert.Equal("没有可模拟的交易。", result.ErrorMessage);
        Assert.Equal(0m, result.Profit.HoldShare);
    }
}
