/*
 * Computes the absolute difference and the percent change between a start and an end unit NAV for
 * the range statistics panel. Resolve returns both in one value.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 行情迷你统计面板中「累计差值 Delta」与「涨跌幅 Pct」的公式，
/// 与 AxisX、折线绘制无数据流耦合。
/// </summary>
public static class FundDetailTrendRangeStatsCalcPresenter
{
    /// <summary>分母视为零的阈值。</summary>
    public const double NearZeroEpsilon = 1e-6;

    /// <summary>累计差值：<c>End − Start</c>。</summary>
    public static double ResolveDelta(double startUnitNav, double endUnitNav)
        => endUnitNav - startUnitNav;

    /// <summary>涨跌幅百分比（Pct）；分母近似 0 时为 0。</summary>
    public static double ResolvePct(double startUnitNav, double endUnitNav, double epsilon = NearZeroEpsilon)
    {
        double diff = endUnitNav - startUnitNav;
        // Example: start 1.25 and end 1.30 give 0.05 / 1.25 · 100 = 4. A start whose magnitude is
        // below epsilon returns 0 instead of dividing.
        return !(Math.Abs(startUnitNav) < epsilon) ? diff / startUnitNav * 100d : 0d;
    }

    /// <summary>二合一结果，避免调用方误把第二个 <c>double</c> 当作 epsilon。</summary>
    public readonly record struct DeltaPct(double Delta, double Pct);

    public static DeltaPct Resolve(double startUnitNav, double endUnitNav, double epsilon = NearZeroEpsilon)
        => new(ResolveDelta(startUnitNav, endUnitNav), ResolvePct(startUnitNav, endUnitNav, epsilon));
}
