/*
 * Checks how the premium of a listed fund's price over its NAV is computed, and how browse rows
 * are sorted by that premium.
 */
using Mivarel.Application.NavStore;
using Mivarel.Presentation;

namespace Mivarel.Tests;

// Listed-fund browser with premium.
public class MarketListedFundTests
{
    [Fact]
    public void Premium_OnlyWhenNavDayMatchesQuoteDay_SortedWithMissingLast()
    {
        // A price of 1.05 over a NAV of 1.00 is a 5.00% premium. A zero NAV gives null rather than
        // a division result.
        Assert.Equal(5.00m, ListedFundPremiumCalculator.TryComputePremiumPct(1.05m, 1.00m));
        Assert.Null(ListedFundPremiumCalculator.TryComputePremiumPct(1.05m, 0m));

        var a = new ListedFundBrowseRow("510300", "沪深300ETF", "stock");
        var b = new ListedFundBrowseRow("159797", "医疗器械ETF", "stock");
        var c = new ListedFundBrowseRow("511880", "银华日利", "money");
        a.ApplyPremium(new ListedFundNavPoint("510300", 20240105, 1.00m), 1.05m, 20240105);
        // b trades at 0.98 against a NAV of 1.00, a premium of -2%.
        b.ApplyPremium(new ListedFundNavPoint("159797", 20240105, 1.00m), 0.98m, 20240105);
        // A NAV of the day before is stale: no premium is shown.
        c.ApplyPremium(new ListedFundNavPoint("511880", 20240104, 100m), 100.5m, 20240105);
        Assert.Null(c.PremiumPct);

        // Descending order puts a at +5% before b at -2%. c has no premium and stays last in both
        // directions, and Seq is renumbered from 1 in sorted order.
        var desc = ListedFundBrowseSortPresenter.SortByPremiumPct([c, b, a], descending: true);
        Assert.Equal(["510300", "159797", "511880"], desc.Select(r => r.Code));
        var asc = ListedFundBrowseSortPresenter.SortByPremiumPct([c, a, b], descending: false);
        Assert.Equal(["159797", "510300", "511880"], asc.Select(r => r.Code));
        Assert.Equal([1, 2, 3], asc.Select(r => r.Seq));
    }
}
