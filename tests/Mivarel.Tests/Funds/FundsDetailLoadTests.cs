/*
 * Tests for opening a fund's detail page through FundDetailLoadCoordinator. Start returns a
 * request with a fallback state, and LoadAsync then fetches the detail and the supplement. A load
 * for a request that has since been replaced is ignored. A detail failure keeps the fallback,
 * while a supplement failure only makes the result partial. The two fake clients either return
 * fixed data or a faulted task, depending on their Throw field.
 */
using Mivarel.Application.Funds;
using Mivarel.Presentation;

namespace Mivarel.Tests;

/// <summary>Opening a fund's detail page, safe against overlapping clicks.</summary>
public class FundsDetailLoadTests
{
    private sealed class FakeDetailClient : IFundDetailApiClient
    {
        public Exception? Throw;

        /// <summary>
        /// The exception is returned as a faulted task rather than thrown, so it surfaces when the
        /// coordinator awaits the call.
        /// </summary>
        public Task<FundDetailSnapshot> GetFundDetailAsync(string fundCode, CancellationToken cancellationToken) =>
            Throw is not null
                ? Task.FromException<FundDetailSnapshot>(Throw)
                : Task.FromResult(new FundDetailSnapshot(fundCode, "华夏成长", "华夏成长混合型证券投资基金", "混合型", "偏股",
                    "2001-12-18", "目标", "范围", "中高风险", "华夏基金管理有限公司", "建设银行", "张三、李四", "策略", "沪深300"));
    }

    private sealed class FakeSupplementClient : IFundDetailSupplementApiClient
    {
        public Exception? Throw;

        public Task<FundDetailSupplementSnapshot> GetSupplementAsync(string fundCode, CancellationToken cancellationToken) =>
            Throw is not null
                ? Task.FromException<FundDetailSupplementSnapshot>(Throw)
                : Task.FromResult(new FundDetailSupplementSnapshot("张三", "股票  85.00%", "制造业  50.00%", "贵州茅台  9.00%"));
    }

    private static FundBoardSnapshot Board(string code, string name) =>
        new(code, name, "混合型", "偏股", "2024-01-05", "1.2345", "3.4567", "---", "---", "---");

    [Fact]
    public async Task Overlapping_loads_ignore_the_stale_request_and_complete_the_current_one()
    {
        var coordinator = new FundDetailLoadCoordinator(new FundDetailPresenter(), new FakeDetailClient(), new FakeSupplementClient());

        var first = coordinator.Start(Board("000001", "华夏成长"));
        Assert.Contains("正在加载真实基金详情", first.FallbackState.HintText);
        // Starting a second request replaces the first as the current request, before either load
        // runs.
        var second = coordinator.Start(Board("110011", "易方达中小盘"));

        // The stale load is awaited only after the second start, so it is ignored because of its
        // request id, not because of timing.
        var stale = await coordinator.LoadAsync(first, CancellationToken.None);
        var current = await coordinator.LoadAsync(second, CancellationToken.None);

        Assert.True(stale.IsIgnored);
        // An ignored load gives back the same fallback instance that Start created.
        Assert.Same(first.FallbackState, stale.State);
        Assert.False(current.IsIgnored || current.IsFailed || current.IsPartial);
        Assert.True(coordinator.IsCurrentRequest(second.RequestId));
        Assert.NotNull(current.Supplement);
    }

    [Fact]
    public async Task Detail_failure_keeps_the_fallback_but_names_the_fund_and_supplement_failure_is_partial()
    {
        var detail = new FakeDetailClient { Throw = new HttpRequestException("down") };
        var coordinator = new FundDetailLoadCoordinator(new FundDetailPresenter(), detail, new FakeSupplementClient());
        var request = coordinator.Start(Board("000001", "华夏成长"));

        var failed = await coordinator.LoadAsync(request, CancellationToken.None);

        Assert.True(failed.IsFailed);
        // On failure, the hint is replaced but the title stays the fallback's. The status text
        // still names the fund by code and name.
        Assert.Equal(FundDetailLoadCoordinatorCopyPresenter.DetailUnavailableHint, failed.State.HintText);
        Assert.Contains("000001", failed.State.StatusText);
        Assert.Contains("华夏成长", failed.State.StatusText);
        Assert.Equal(request.FallbackState.TitleText, failed.State.TitleText);

        // Clearing Throw reuses the same fake for the partial case, where only the supplement
        // client throws.
        detail.Throw = null;
        var partialCoordinator = new FundDetailLoadCoordinator(
            new FundDetailPresenter(), detail, new FakeSupplementClient { Throw = new InvalidOperationException() });
        var partial = await partialCoordinator.LoadAsync(partialCoordinator.Start(Board("000001", "华夏成长")), CancellationToken.None);
        Assert.True(partial.IsPartial);
        Assert.False(partial.IsFailed);
    }
}
