/*
 * Rebuilds a list of portfolio adjustments so that the equity and fixed cash amount suggestions
 * come only from the current rebalance plan. Existing items keep their order, minus those two
 * action kinds. After them come at most one equity suggestion and then at most one fixed
 * suggestion. The copy presenter supplies both the detail text and the action constants used for
 * matching.
 */
namespace Mivarel.Presentation;

public static class AccountRebalanceAdjustmentMergePresenter
{
    public static IReadOnlyList<RiskPortfolioAdjustment> Merge(
        IReadOnlyList<RiskPortfolioAdjustment>? existing,
        AccountRebalancePlan? plan)
    {
        // This is always a new list, so the input is not modified; a null existing list behaves
        // like an empty one.
        var existingRebalance = new List<RiskPortfolioAdjustment>();
        if (existing is not null)
        {
            foreach (var item in existing)
            {
                // Both suggestion kinds are dropped even if the plan adds back only one, so stale
                // amounts never survive.
                if (!IsAmountAction(item.Action))
                {
                    existingRebalance.Add(item);
                }
            }
        }

        // With no plan, the result is the existing items without amount suggestions.
        if (plan is null)
        {
            return existingRebalance;
        }

        // A side counts as changed when its buy or sell amount is positive. Example: equity buy 0
        // and sell 1200 adds an equity suggestion, while fixed buy 0 and sell 0 adds none.
        var equityChanged = plan.EquityBuyAmount > 0m || plan.EquitySellAmount > 0m;
        var fixedChanged = plan.FixedCashBuyAmount > 0m || plan.FixedCashSellAmount > 0m;

        if (equityChanged)
        {
            var equityDetail = AccountRebalanceCopyPresenter.FormatEquityDetail(plan);
            // A blank formatted detail also suppresses the suggestion.
            if (!string.IsNullOrWhiteSpace(equityDetail))
            {
                existingRebalance.Add(new RiskPortfolioAdjustment(
                    AccountRebalanceCopyPresenter.ActionSuggestEquity,
                    equityDetail));
            }
        }

        if (fixedChanged)
        {
            var fixedDetail = AccountRebalanceCopyPresenter.FormatFixedDetail(plan);
            if (!string.IsNullOrWhiteSpace(fixedDetail))
            {
                existingRebalance.Add(new RiskPortfolioAdjustment(
                    AccountRebalanceCopyPresenter.ActionSuggestFixed,
                    fixedDetail));
            }
        }

        return existingRebalance;
    }

    /// <summary>
    /// Exact ordinal match against the two action constants; a null action matches neither.
    /// </summary>
    private static bool IsAmountAction(string action)
    {
        return string.Equals(action, AccountRebalanceCopyPresenter.ActionSuggestEquity, StringComparison.Ordinal)
               || string.Equals(action, AccountRebalanceCopyPresenter.ActionSuggestFixed, StringComparison.Ordinal);
    }
}
