/*
 * Decides which holdings columns the summary row must leave empty, because their values cannot be
 * added across rows.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 持仓表「汇总行」仅填充可安全相加的列；ID 冲突处纯函数可单测。
/// </summary>
public static class AccountHoldingsSummaryColumnPresenter
{
    /// <summary>
    /// 与 WinForms <c>CellsForSummaryWithConsistentLayout</c> 对齐。
    /// </summary>
    public static bool IsNonAggregatable(string id)
    {
        // A null or empty id counts as aggregatable.
        if (string.IsNullOrEmpty(id))
        {
            return false;
        }

        // Besides the listed ids, any id ending in "_yield" or "_rel" is non-aggregatable. For
        // example, "week_yield" is excluded, while "market_value" is summed.
        return id switch
        {
            "date" or "nav" or "nav_chg" or "day_rel" or "day_yield" or "period_yield" or "cost_nav" or "invest_type" => true,
            _ => id.EndsWith("_yield", StringComparison.Ordinal) || id.EndsWith("_rel", StringComparison.Ordinal)
        };
    }
}
