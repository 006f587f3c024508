/*
 * Builds a rebalance plan by comparing the midpoint of the target band for a risk tolerance with
 * the midpoint of the account's current ranges. It then converts each percentage-point gap into a
 * money amount of total wealth. A positive gap fills only the buy field and a negative gap fills
 * only the sell field.
 */
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

public sealed record AccountRebalancePlan(
    decimal TargetEquityPct,
    decimal CurrentEquityPct,
    decimal EquityBuyAmount,
    decimal EquitySellAmount,
    decimal TargetFixedCashPct,
    decimal CurrentFixedCashPct,
    decimal FixedCashBuyAmount,
    decimal FixedCashSellAmount);

public static class AccountRebalancePlanner
{
    /// <summary>
    /// Example: a target equity band of 40–60 gives 50, and a current range of 30–50 gives 40. The
    /// delta is 10 points, so with total wealth 200000 the equity buy is 20000 and the sell is 0.
    /// </summary>
    public static AccountRebalancePlan Build(ClientRiskTolerance risk, AccountAllocationSnapshot allocation)
    {
        // With no allocation, or with less than 90% of holdings classified, no plan is produced
        // and callers get null.
        if (allocation is null || allocation.ClassificationCoveragePct < 90m)
            return null;

        var target = RiskPortfolioRecommendationPresenter.ResolveTarget(risk);
        var targetEquity = Round2((target.EquityMinPct + target.EquityMaxPct) / 2m);
        var currentEquity = Round2((allocation.EquityMinPct + allocation.EquityMaxPct) / 2m);
        var targetFixed = Round2((target.FixedCashMinPct + target.FixedCashMaxPct) / 2m);
        var currentFixed = Round2((allocation.FixedIncomeCashMinPct + allocation.FixedIncomeCashMaxPct) / 2m);

        var equityDelta = targetEquity - currentEquity;
        var fixedDelta = targetFixed - currentFixed;

        return new AccountRebalancePlan(
            targetEquity,
            currentEquity,
            equityDelta > 0m ? Amount(equityDelta, allocation.TotalWealth) : 0m,
            equityDelta < 0m ? Amount(equityDelta, allocation.TotalWealth) : 0m,
            targetFixed,
            currentFixed,
            fixedDelta > 0m ? Amount(fixedDelta, allocation.TotalWealth) : 0m,
            fixedDelta < 0m ? Amount(fixedDelta, allocation.TotalWealth) : 0m);
    }

    /// <summary>
    /// Math.Abs makes sell amounts positive, so the sign lives only in which field is filled.
    /// </summary>
    private static decimal Amount(decimal deltaPct, decimal totalWealth) =>
        Round2(Math.Abs(deltaPct) * totalWealth / 100m);

    /// <summary>
    /// AwayFromZero turns 0.125 into 0.13, where the default banker's rounding would give 0.12.
    /// </summary>
    private static decimal Round2(decimal value) =>
        Math.Round(value, 2, MidpointRounding.AwayFromZero);
}
