/*
 * Provides helpers for windowed rebuilding of the holdings list: filtering tiny height changes,
 * clamping a materialize range, spotting zero-quantity rows, and formatting a period-yield
 * percentage against a near-zero cost guard.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 持仓列表窗口化重建的纯逻辑（便于单测）。
/// </summary>
public static class AccountHoldingsGridMetricsPresenter
{
    /// <summary>视窗高度变化小于此值（DIU）时忽略。</summary>
    public const double SizeEpsilon = 0.5;
    public static bool IsHeightChangeFiltered(double previousHeight, double newHeight, double epsilon = SizeEpsilon) =>
        Math.Abs(previousHeight - newHeight) < epsilon;

    /// <summary>
    /// The end uses the unclamped start. For example, start=-5 and count=10 give (0,5), while
    /// start=25, count=10 and totalCount=30 give (25,30).
    /// </summary>
    public static (int Start, int End) ResolveMaterializeRange(int start, int count, int totalCount)
    {
        var end = Math.Min(totalCount, start + count);
        return (Math.Max(0, start), end);
    }

    /// <summary>
    /// 账户持仓「清仓行」判定：当前份额在两位小数精度下归零即视为清仓。
    /// </summary>
    public static bool IsZeroQuantity(decimal quantity) =>
        Math.Round(quantity, 2, MidpointRounding.AwayFromZero) == 0m;

    /// <summary>汇总期收益率分子：<c>max(0, 期内到期)</c>（避免负浮点直接显示）。</summary>
    public static decimal ClampNonNegative(decimal value) => Math.Max(0m, value);

    /// <summary>
    /// 期内收益率列展示文案（与 WinForms <c>UpdatePeriodYieldText</c> 对齐）。
    /// </summary>
    public static string FormatYieldPercent(decimal profit, decimal cost)
    {
        if (Math.Abs(cost) <= CostEpsilon)
        {
            return "---";
        }

        // ToString without a culture argument uses the current culture. For example, profit 5 on
        // cost 200 gives "2.50%" under a dot-decimal culture.
        return (profit * 100.0m / cost).ToString("0.00") + "%";
    }

    /// <summary>收益率分母视为非零的最小绝对值。</summary>
    public const decimal CostEpsilon = 0.00001m;
}
