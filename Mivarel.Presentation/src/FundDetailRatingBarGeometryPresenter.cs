/*
 * Pure functions turn ratios, percentages and series values into logical-pixel sizes for rating
 * bars, with default track sizes kept as constants. Most inputs are clamped or guarded, so zero
 * tracks and empty series give zero or minimum sizes.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 详情页评级进度条：外框宽度 / Canvas 高度 / label Width（无 UI 类型）。
/// </summary>
public static class FundDetailRatingBarGeometryPresenter
{
    /// <summary>重仓「持仓占比」外框宽度（逻辑像素）。</summary>
    public const double HoldingsTrackWidth = 180;

    /// <summary>同类「百分位」竖条外框高度（逻辑像素）。</summary>
    public const double PeerTrackHeight = 44;

    /// <summary>
    /// Floor for ResolvePeerBarHeight: a ratio of 0 still draws 3 pixels, and 0.5 on the 44 track
    /// gives 22.
    /// </summary>
    public const double PeerBarMinHeight = 3;

    /// <summary>AI 见解「评级区间」双段条外框宽度（同类/全部共享起点）。</summary>
    public const double InsightRangeTrackWidth = 140;

    /// <summary>AI 见解「同类百分位」0–100% 单条外框宽度。</summary>
    public const double PercentTrackWidth = 48;

    /// <summary>AI 见解季度迷你条：柱高 = value/max * span + base。</summary>
    public const double SparkBaseHeight = 6;
    /// <summary>
    /// A value equal to the series maximum gets 6 + 18 = 24 pixels, and zero gets the 6-pixel base.
    /// </summary>
    public const double SparkSpanHeight = 18;

    /// <summary>重仓行与持仓词条条形图填充宽度：Clamp(ratio,0,1) × 轨道内宽。</summary>
    public static double ResolveRatioTrackWidth(double ratio01, double trackWidth = HoldingsTrackWidth) =>
        Math.Clamp(ratio01, 0, 1) * Math.Max(0, trackWidth);

    /// <summary>同类分位竖条高度：Max(min, Clamp(ratio,0,1) × 轨道高度)。</summary>
    public static double ResolvePeerBarHeight(
        double ratio01,
        double trackHeight = PeerTrackHeight,
        double minHeight = PeerBarMinHeight) =>
        Math.Max(minHeight, Math.Clamp(ratio01, 0, 1) * Math.Max(0, trackHeight));

    /// <summary>AI 见解区间双段条：以 max(fromPct, toPct, 100) 为分母，乘以轨道宽度。</summary>
    public static (double FromWidth, double ToWidth) ResolveRangeSegmentWidths(
        double fromPct,
        double toPct,
        double trackWidth = InsightRangeTrackWidth)
    {
        var max = Math.Max(fromPct, toPct);
        // Both percentages at or below zero, or no track, give two zero widths.
        if (max <= 0 || trackWidth <= 0)
        {
            return (0, 0);
        }

        // The denominator is at least 100. So 30 and 80 on a track of 140 give 42 and 112, while
        // 50 and 150 scale by 150, giving about 46.7 and 140.
        var scaledMax = Math.Max(max, 100d);
        return (fromPct / scaledMax * trackWidth, toPct / scaledMax * trackWidth);
    }

    /// <summary>0–100% 百分位条：Clamp(p, 0, 100) / 100 × 轨道内宽。</summary>
    public static double ResolvePercentTrackWidth(double percent0to100, double trackWidth = PercentTrackWidth) =>
        Math.Clamp(percent0to100, 0, 100) / 100d * Math.Max(0, trackWidth);

    /// <summary>两段 label 的近区占用 = max(fromWidth, toWidth)。</summary>
    public static double ResolveDualBarFillWidth(double fromWidth, double toWidth) =>
        Math.Max(fromWidth, toWidth);

    /// <summary>AI 见解等：外边框内层可用逻辑宽度（边框各 1px）。</summary>
    public static double ResolveInsetTrackWidth(double hostWidth, double insetEachSide = 1) =>
        Math.Max(0, hostWidth - insetEachSide * 2);

    /// <summary>季度迷你条：分母 = max(1, 序列最大值)。</summary>
    public static double ResolveSparklineMax(IReadOnlyList<double> values) =>
        values is { Count: > 0 } ? Math.Max(1, values.Max()) : 1;

    /// <summary>季度迷你条柱高（逻辑像素）。</summary>
    public static double ResolveSparklineBarHeight(
        double value,
        double max,
        double baseHeight = SparkBaseHeight,
        double spanHeight = SparkSpanHeight)
    {
        // A non-positive max becomes 1 to avoid dividing by zero. With [2, 4], max is 4, and value
        // 2 gives 6 + 0.5 × 18 = 15.
        var safeMax = max <= 0 ? 1 : max;
        return baseHeight + value / safeMax * spanHeight;
    }
}
