/*
 * Checks the paid market-trend board: the entitlement gate for its feature, board rows built from
 * stance rows, the index-row builder on null input, the board-to-fund code lookup, and the
 * staleness check on the data date. Each test calls static presenters and helpers directly, with
 * no shared state between them.
 */
using Mivarel.Application.Accounts;
using Mivarel.Application.Market;
using Mivarel.Presentation;

namespace Mivarel.Tests;

// Market trend board (paid feature MarketTrend).
public class MarketTrendTests
{
    [Fact]
    public void TrendBoard_BehindPaidGate_RowsSortedByStance()
    {
        // The positional session counts as unpaid; a null session is refused too, and only the
        // with-copy that sets IsPaid unlocks the feature.
        var unpaid = new AccountSessionState(true, "t", "u", "1", "u", "0", "", "");
        Assert.False(UserEntitlement.CanUse(PaidFeature.MarketTrend, null));
        Assert.False(UserEntitlement.CanUse(PaidFeature.MarketTrend, unpaid));
        Assert.True(UserEntitlement.CanUse(PaidFeature.MarketTrend, unpaid with { IsPaid = true }));

        var rows = MarketTrendBoardPresenter.BuildBoardRows(
        [
            new MarketEmaBoardRow("BK0001", "银行", "偏空", "", "", ChangePct: -0.5m, StanceScore: -1),
            new MarketEmaBoardRow("BK1041", "医疗器械", "偏多", "", "", ChangePct: 1.5m, StanceScore: 2),
        ]);

        // Rows come out highest stance first: the row scored 2 leads the row scored -1, although
        // it was given second. Its 1.5 change shows sign and two decimals and takes the up tone.
        Assert.Equal(["BK1041", "BK0001"], rows.Select(r => r.Code));
        Assert.Equal("+1.50%", rows[0].ChangePctText);
        Assert.Equal(AccountOverviewValueTone.Up, rows[0].ChangeTone);
        Assert.Equal(AccountOverviewValueTone.Down, rows[1].ChangeTone);
        Assert.Empty(MarketTrendBoardPresenter.BuildIndexRows(null));

        // The lookup resolves the board code through the helper's own map with an empty second
        // argument, and here yields the fund code checked below.
        Assert.True(EmaBoardMivarelMap.TryResolve("BK1041", "", out var etf));
        Assert.Equal("159797", etf.FundCode);
    }

    [Fact]
    public void IsStale_FlagsLagOverFiveDays_IgnoresBadDate()
    {
        // The lag is in calendar days: six days past the data date is over five and flags stale,
        // while five days, in the next assertion, does not.
        Assert.True(MarketTrendBoardPresenter.IsStale("2024-01-01", new DateTime(2024, 1, 7), out var lag));
        Assert.Equal(6, lag);
        Assert.False(MarketTrendBoardPresenter.IsStale("2024-01-02", new DateTime(2024, 1, 7), out _));
        // A slash-formatted date is not parsed, so the check returns false and resets the lag to
        // 0.
        Assert.False(MarketTrendBoardPresenter.IsStale("01/01/2024", new DateTime(2024, 1, 7), out lag));
        Assert.Equal(0, lag);
    }
}
