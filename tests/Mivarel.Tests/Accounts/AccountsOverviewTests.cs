/*
 * Checks the overview and assets presenters and the holdings CSV export against read models built
 * from an AccountSnapshot, position items and transaction items. Both presenters take the
 * logged-in Session plus a read model and return display state, so tests compare formatted texts
 * and row lists. The assets presenter also takes a page kind, optional legacy stats and a
 * hide-redeemed flag.
 */
using Mivarel.Application.Accounts;
using Mivarel.Presentation;

namespace Mivarel.Tests;

// Account overview, assets pages, holdings → CSV.
public class AccountsOverviewTests
{
    /// <summary>
    /// A logged-in session with a token, shared by every test.
    /// </summary>
    private static readonly AccountSessionState Session =
        new(true, "tok", "张三", "1", "1", "", "", "ok");

    /// <summary>
    /// Uses the quantity for both amounts after the name and zero for the next, at NAV 1.
    /// </summary>
    private static AccountPositionItem Position(string code, decimal quantity) =>
        new(code, "基金" + code, quantity, quantity, 0m, "2024-01-05 15:00", UnitNav: 1m);

    [Fact]
    public void Overview_WithoutPositions_FallsBackToTotalMinusCash()
    {
        var readModel = new AccountReadModel(
            new AccountSnapshot("v1", 10000m, 4000m, 500m, "2024-01-05 15:00", "trace"), [], []);

        // With no positions the fund market value is derived as total minus cash, 10000 − 4000 =
        // 6000, and total cost has nothing to sum, so it shows the placeholder.
        var state = new AccountOverviewPresenter().Build(Session, readModel);

        string Value(string label) => state.AssetRows.Single(r => r.Label == label).ValueText;
        Assert.Equal("10,000.00", Value(AccountOverviewCopyPresenter.TotalAsset));
        Assert.Equal("6,000.00", Value(AccountOverviewCopyPresenter.FundMarketValue));
        Assert.Equal("4,000.00", Value(AccountOverviewCopyPresenter.CashBalance));
        Assert.Equal("---", Value(AccountOverviewCopyPresenter.TotalCost));
        Assert.Equal("10,000.00", state.HeroTotalAssetText);
    }

    [Fact]
    public void Overview_ConfigRing_PutsBondPlusFundsUnderFixedIncomeAndCash()
    {
        var readModel = new AccountReadModel(
            new AccountSnapshot("v1", 6000m, 0m, 0m, "2024-01-05 15:00", "trace"),
            [
                Position("000001", 3000m) with { InvestType = "股票型" },
                Position("000002", 2000m) with { InvestType = "货币型" },
                Position("000003", 1000m) with { InvestType = "债券型", InvestStyle = "二级债基" },
            ],
            []);

        var state = new AccountOverviewPresenter().Build(Session, readModel);

        var fixedCash = Assert.Single(state.ConfigAllocationSlices, s => s.Name == AccountOverviewCopyPresenter.ConfigFixedCash);
        // Fixed income and cash takes the money fund and the bond fund: (2000 + 1000) / 6000 =
        // 50.0 %.
        Assert.Equal("50.0%", fixedCash.PercentText);
        Assert.DoesNotContain(state.ConfigAllocationSlices, s => s.Name == AccountOverviewCopyPresenter.ConfigUnknown);
        // Every position has a type, so there is no unknown slice and no coverage hint.
        Assert.Equal(string.Empty, state.CoverageHintText);
    }

    [Fact]
    public void Overview_NullReadModelShowsNoData_NullSessionThrows()
    {
        // A null read model is tolerated and blanks every asset row, but a null session is
        // rejected.
        var state = new AccountOverviewPresenter().Build(Session, null!);
        Assert.All(state.AssetRows, r => Assert.Equal("---", r.ValueText));

        Assert.Throws<ArgumentNullException>(() => new AccountOverviewPresenter().Build(null!, null!));
    }

    [Fact]
    public void Assets_HoldingsHideZeroShare_AndCashFlowKeepsOnlyCash()
    {
        var deals = new[]
        {
            new AccountTransactionItem("t1", "deposit", "", "", 1000m, 0m, "2024-01-02", "ok"),
            new AccountTransactionItem("t2", "purchase", "000001", "x", 500m, 500m, "2024-01-03", "ok"),
        };
        // The quantities straddle the display threshold: 0.004 is hidden as a zero share, while
        // 0.005 is kept.
        var readModel = new AccountReadModel(
            new AccountSnapshot("v1", 10000m, 4000m, 0m, "2024-01-05 15:00", "trace"),
            [Position("000001", 0.004m), Position("000002", 0.005m)],
            deals);
        var presenter = new AccountAssetsPresenter();

        var holdings = presenter.Build(Session, readModel);
        // PositionCount counts only real holdings, while Positions also carries the appended
        // summary row; with no positions, no summary row is added either.
        Assert.Equal(1, holdings.PositionCount);
        Assert.Equal(2, holdings.Positions.Count);
        Assert.Equal("000002", holdings.Positions[0].FundCode);
        Assert.True(holdings.Positions[1].IsSummaryRow);
        Assert.False(holdings.ShowHistoryToolbar);
        Assert.Empty(presenter.Build(Session, readModel with { Positions = [] }).Positions);

        // The cash-flow page lists no holdings and keeps the deposit but not the fund purchase.
        var cash = presenter.Build(Session, readModel, pageKind: AccountAssetsPageKind.CashFlow);
        Assert.Empty(cash.Positions);
        Assert.Equal("t1", Assert.Single(cash.Transactions).TransactionId);
    }

    [Fact]
    public void Assets_IncomingTotalsRowNotDoubled_AndHistoryHidesRedeemed()
    {
        var readModel = new AccountReadModel(
            new AccountSnapshot("v1", 10000m, 4000m, 0m, "2024-01-05 15:00", "trace"),
            [Position("000001", 10m), Position("000002", 20m), Position("", 30m) with { IsSummaryRow = true }],
            []);
        var presenter = new AccountAssetsPresenter();

        // A summary row already present in the input is kept as it is rather than summed again, so
        // the list stays at three rows and its market value stays 30.
        var holdings = presenter.Build(Session, readModel);
        Assert.Equal(2, holdings.PositionCount);
        Assert.Equal(3, holdings.Positions.Count);
        Assert.Equal(30m, holdings.Positions[2].MarketValue);

        var stats = new LegacyAccountOverviewStats("a", 20240105, 10m, 10m, 0m, 0m, 0m, 0m, 0m, null,
            [new LegacyAccountHoldingSlice("000001", "x", 0m, 0m, 1m), new LegacyAccountHoldingSlice("000002", "y", 10m, 10m, 1m)]);
        // The history page works from legacy stats alone, and hiding redeemed funds drops the
        // slice whose amounts are zero.
        var history = presenter.Build(Session, null, legacyStats: stats,
            pageKind: AccountAssetsPageKind.HistoryHoldings, historyHideRedeem: true);
        Assert.Equal(1, history.PositionCount);
        Assert.Equal("000002", history.Positions[0].FundCode);
    }

    [Fact]
    public void HoldingsCsv_QuotesNamesBlanksNearZeroAndSkipsSummary()
    {
        var row = new AccountPositionItem("000001", "华夏,成长", 1000m, 1100m, 100m, "2024-01-05 15:00",
            UnitNav: 1.1m, TotalInvest: 1000m);

        // The summary row is skipped, which leaves the header and one data row.
        var doc = AccountHoldingsCsvExport.BuildDocument([row, row with { IsSummaryRow = true }]);

        // The document starts with a UTF-8 byte-order mark before the header.
        Assert.StartsWith("\uFEFF代码,名称,最新日期,", doc);
        var lines = doc.TrimEnd().Split(Environment.NewLine);
        Assert.Equal(2, lines.Length);
        // The name containing a comma is quoted, the timestamp is cut to its date, fields with no
        // value are blank, and the 10.00 column equals 100 / 1000 as a percent.
        Assert.Equal("000001,\"华夏,成长\",2024-01-05,1.1,,1000,1100,,,,100,10.00,,1000,,,,,", lines[1]);
    }
}
