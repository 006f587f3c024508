/*
 * Exercises the deal tools: the purchase and redeem calculator with its summary text, fee lookup
 * in a FundSgshTable, holding-day counting from a deal journal, validation of a purchase draft and
 * its conversion into an append request, and periodic-investment dates, what-if deals and
 * simulation. Each test builds its inputs inline and calls static presenters and resolvers, so the
 * tests share no state and can run in any order.
 */
using Mivarel.Application.Accounts;
using Mivarel.Application.Funds;
using Mivarel.Presentation;
using Mivarel.Presentation.Accounts.Deals;

namespace Mivarel.Tests;

// Purchase/redeem calculator, fee-table lookup, deal → write request, auto-invest plan.
public class AccountsDealTests
{
    [Fact]
    public void Calculator_PurchaseAndRedeem_AndInvalidNav()
    {
        // Front-end percentage fee on 10000 at 1.5 % and NAV 2.0: the expected values match net =
        // 10000 / 1.015 = 9852.22, fee = 10000 − 9852.22 = 147.78 and shares = 9852.22 / 2.0 =
        // 4926.11.
        var buy = DealCalcPresenter.CalcPurchase(10000, 1.5, 2.0, DealChargeTiming.FrontEnd, DealFeeRateMode.Percentage);
        Assert.Equal(4926.11, buy.Share, 2);
        Assert.Equal(147.78, buy.DealFee, 2);
        Assert.Equal("份额 4926.1084 份；费用 147.78 元。", DealCalcPresenter.FormatPurchaseSummary(buy));

        // Redeeming 1000 shares at NAV 1.2 with a 0.5 % fee gives gross 1200, fee 6 and 1194 paid
        // out.
        var sell = DealCalcPresenter.CalcRedeem(1000, 1.2, 0.5);
        Assert.Equal((1194.0, 6.0), (Math.Round(sell.Amount, 6), Math.Round(sell.DealFee, 6)));

        var noNav = DealCalcPresenter.CalcPurchase(10000, 1.5, double.NaN, DealChargeTiming.FrontEnd, DealFeeRateMode.Percentage);
        Assert.Equal(0, noNav.Share);
        // The summary is checked with NetNav forced to 0, which replaces the figures with the
        // prompt to enter a valid NAV.
        Assert.Equal("请填写有效单位净值后再计算。", DealCalcPresenter.FormatPurchaseSummary(noNav with { NetNav = 0 }));
    }

    [Fact]
    public void FeeTable_ResolvesAmountTiers_AndMoneyFundIsFree()
    {
        var table = new FundSgshTable("000001", "2024-01-01",
        [
            new FundSgshRecord("申购", "前端", "100万元以下", "", "1.50%"),
            new FundSgshRecord("申购", "前端", "100万元(包含)-500万元", "", "1.00%"),
            new FundSgshRecord("申购", "前端", "500万元以上", "", "1000元/笔"),
        ]);

        // 2,000,000 falls in the middle tier, whose lower bound is inclusive, so the rate is 1.00
        // % as a percentage.
        Assert.Equal(new FundSgshResolvedFee(1.0, DealFeeRateMode.Percentage, DealChargeTiming.FrontEnd),
            FundSgshFeeResolver.ResolvePurchase(table, 2_000_000, DealChargeTiming.FrontEnd, false));
        // 6,000,000 is above the top bound, so the per-deal text parses into a fixed amount of
        // 1000.
        Assert.Equal(new FundSgshResolvedFee(1000, DealFeeRateMode.FixedAmount, DealChargeTiming.FrontEnd),
            FundSgshFeeResolver.ResolvePurchase(table, 6_000_000, DealChargeTiming.FrontEnd, false));
        // Without a table, a money fund resolves to a zero rate, while any other fund resolves to
        // null because no fee is known.
        Assert.Equal(0, FundSgshFeeResolver.ResolvePurchase(null, 100, DealChargeTiming.FrontEnd, isMoneyFund: true)!.Rate);
        Assert.Null(FundSgshFeeResolver.ResolvePurchase(null, 100, DealChargeTiming.FrontEnd, false));
        Assert.Null(FundSgshFeeResolver.ParseRateText("详见公告"));

        var account = new LegacyAccountFileAccount("a", 1, 0,
            [new LegacyAccountDealRecord(2, 1, "000001", 20240101, 1000m, 1000m, 0m, 0m, 1m)]);
        // A purchase on 2024-01-01 is 30 days old on 2024-01-31; a fund with no purchase in the
        // journal reports int.MaxValue.
        Assert.Equal(30, AccountHoldingDaysPresenter.Resolve(account, "000001", new DateTime(2024, 1, 31), null));
        Assert.Equal(int.MaxValue, AccountHoldingDaysPresenter.Resolve(account, "000002", new DateTime(2024, 1, 31), null));
    }

    [Fact]
    public void Purchase_ValidatesThenBecomesAppendRequest()
    {
        var draft = new DealPurchaseDraft("000001", true, false, false, 10000, 1.5, 2.0, true,
            DealChargeTiming.FrontEnd, DealFeeRateMode.Percentage, DealDividendMode.Cash, Remark: " 备注 ");

        Assert.True(DealInputValidator.ValidatePurchase(draft).IsValid);
        var noNav = DealInputValidator.ValidatePurchase(draft with { NetNav = 0, NetNavOk = false });
        Assert.Equal("请重新确认日期，该天无净值", noNav.ErrorMessage);
        Assert.False(DealInputValidator.ValidatePurchase(draft with { FundCode = " " }).IsValid);

        var request = DealSubmitPlan.ToPurchaseAppendRequest(draft, 20240105);
        // DealType 2 is the purchase code, the trade date comes from the second argument rather
        // than the draft, UnitNav becomes decimal 2.0 and the remark is trimmed.
        Assert.Equal((2, "000001", 20240105, 2.0m, "备注"),
            (request.DealType, request.FundCode, request.TradeDate, request.UnitNav, request.Remark));
        Assert.Equal(4926.11m, Math.Round(request.Share, 2));
        Assert.Equal((long)DealChargeTiming.FrontEnd, request.Data1);
    }

    [Fact]
    public void TimerBuy_DatesPlanAndTemplate()
    {
        // Monthly on day 15 from 20240101 to 20240401: April 15 lies past the end, so there are
        // three dates.
        Assert.Equal([20240115, 20240215, 20240315],
            DealCalcPresenter.GenerateTimerBuyDates(20240101, 20240401, TimerBuyPeriodType.Month, 1, 15));
        Assert.Empty(DealCalcPresenter.GenerateTimerBuyDates(20240401, 20240101, TimerBuyPeriodType.Month, 1, 15));
        // Day 31 is clamped to each month's last day, including 29 February in the leap year 2024.
        Assert.Equal([20240131, 20240229, 20240331, 20240430],
            DealCalcPresenter.GenerateTimerBuyDates(20240101, 20240501, TimerBuyPeriodType.Month, 1, 31));

        var plan = new TimerBuyPlan("000001", "x", 20240101, 20240401, TimerBuyPeriodType.Month, 1, 15, 1000,
            DealChargeTiming.FrontEnd, DealFeeRateMode.Percentage, 0.5, DealDividendMode.Cash, false, 0, 0);
        var nav = new Dictionary<int, decimal> { [20240115] = 1m, [20240215] = 1.25m };
        // 20240315 has no NAV entry, so that date is left out instead of being reported as an
        // error.
        var (deals, error) = DealCalcPresenter.BuildTimerBuyWhatIfDeals(plan, nav);
        Assert.Null(error);
        Assert.Equal([20240115, 20240215], deals.Select(d => d.TradeDate));
        Assert.Equal("请选择基金!", DealCalcPresenter.BuildTimerBuyWhatIfDeals(plan with { FundCode = "" }, nav).Error);

        var redeemPlan = plan with { EndYyyymmdd = 20240301, FeeRate = 0, IncludeRedeem = true, RedeemYyyymmdd = 20240301, RedeemFeeRatePercent = 0.5 };
        var (whatIf, simError) = DealCalcPresenter.SimulateTimerBuy(redeemPlan, new Dictionary<int, decimal>(nav) { [20240301] = 1.5m });
        Assert.Null(simError);
        // 1000 + 800 shares sold at 1.5 = 2700, less the 0.5 % fee of 13.50.
        var redeem = Assert.Single(whatIf!.Deals, d => d.DealType == 3);
        Assert.Equal((2686.5m, 13.5m), (Math.Round(redeem.Amount, 2), Math.Round(redeem.DealFee, 2)));
        // Profit is the redemption amount less the 2000 invested: 2686.5 − 2000 = 686.5.
        Assert.Equal(686.5m, Math.Round(whatIf.Profit.Profit, 2));

        // From 2024-06-01 the default comparison window runs one year back and two years forward.
        var template = TimerBuyCompareTemplateDefaults.CreateDefault(new DateTime(2024, 6, 1));
        Assert.Equal((20230601, 20260601), (template.BeginDateYyyymmdd, template.EndDateYyyymmdd));
    }
}
