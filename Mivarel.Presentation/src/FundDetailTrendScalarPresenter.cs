/*
 * Shared numeric checks for the trend chart. They cover NaN and infinity tests, near-zero tests
 * against a default of 1e-7, and fallbacks for unset sizes and non-finite values.
 */
namespace Mivarel.Presentation;

/// <summary>趋势图数值判定的静态封装（NaN / 近零阈值，供绘制与命中测试复用）。</summary>
public static class FundDetailTrendScalarPresenter
{
    /// <summary>折线/平移路径中「视为零」的阈值。</summary>
    public const double NearZeroEpsilon = 1e-7;

    /// <summary>
    /// IsNearZero uses &lt; and IsMeaningfullyNonZero uses &gt;, so a magnitude exactly equal to
    /// epsilon counts as neither.
    /// </summary>
    public static bool IsNearZero(double value, double epsilon = NearZeroEpsilon)
        => Math.Abs(value) < epsilon;

    /// <summary>绝对值大于阈值视为非零。</summary>
    public static bool IsMeaningfullyNonZero(double value, double epsilon = NearZeroEpsilon)
        => Math.Abs(value) > epsilon;

    /// <summary>
    /// 价格无效：非有限数或近零。
    /// </summary>
    public static bool IsInvalidPrice(double close, double epsilon = NearZeroEpsilon)
        => !IsFinite(close) || Math.Abs(close) < epsilon;

    /// <summary>
    /// Matches double.IsFinite, and IsInvalidPrice relies on it to reject NaN and infinities.
    /// </summary>
    public static bool IsFinite(double value) => !double.IsNaN(value) && !double.IsInfinity(value);

    public static bool IsFinitePoint(double x, double y) => IsFinite(x) && IsFinite(y);

    /// <summary>布局尚未确定的尺寸（以 <c>NaN</c> 表示）。</summary>
    public static bool IsUnsetSize(double value) => double.IsNaN(value);

    public static double CoalesceFinite(double value, double fallback)
        => IsFinite(value) ? value : fallback;

    /// <summary>折线点/标记中心常用的半边长。</summary>
    public static double ResolveHalfExtent(double size) => size * 0.5;
}
