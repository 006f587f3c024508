/*
 * Rounds shares away from zero and derives the shares a split adds, e.g. 1000 shares at ratio 1.5
 * add 500.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 份额调整计算：份额舍入（四舍五入远离零）与拆分新增份额。
/// </summary>
public static class ShareAdjustDealMetricsPresenter
{
    /// <summary>
    /// Midpoints go away from zero, so -2.5 with 0 digits gives -3.
    /// </summary>
    public static double RoundShare(double share, int digits = 2)
        => Math.Round(share, digits, MidpointRounding.AwayFromZero);

    /// <summary>拆分新增份额 = 持有份额 ×（拆分比例 − 1），保留 2 位。</summary>
    public static double ResolveSplitAddShare(double holdShare, double splitProp)
        => RoundShare(holdShare * (splitProp - 1d), 2);
}
