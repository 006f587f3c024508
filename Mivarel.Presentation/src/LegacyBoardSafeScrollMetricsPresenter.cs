namespace Mivarel.Presentation;

/// <summary>
/// 旧版净值看板横向滚动条相关数值的安全计算（不依赖 Avalonia UI 线程）。
/// 始终维持正向可滚动范围，避免空面板 ValueChanged 断言。
/// </summary>
public static class LegacyBoardSafeScrollMetricsPresenter
{
    /// <summary>
    /// Minimum offset change that counts as a real move; differences of less than half a unit are
    /// treated as equal by ExceedsEpsilon.
    /// </summary>
    public const double OffsetEpsilon = 0.5;
    /// <summary>
    /// Floor for LargeChange, so a narrow viewport still pages by a usable amount: a 20-wide
    /// viewport gives 24, not 16.
    /// </summary>
    public const double MinLargeChange = 24;

    /// <summary>
    /// IsDegenerate marks the placeholder 0..1 range used when nothing can scroll; callers should
    /// not read Value as a real offset then.
    /// </summary>
    public sealed record ScrollBarMetrics(
        double Minimum,
        double Maximum,
        double ViewportSize,
        double LargeChange,
        double SmallChange,
        double Value,
        bool IsDegenerate);

    public sealed record SliderRailMetrics(
        double Minimum,
        double Maximum,
        double Value);

    /// <summary>
    /// NaN and both infinities count as invalid; every Try* builder rejects them before any
    /// clamping.
    /// </summary>
    public static bool IsFinite(double value) =>
        !double.IsNaN(value) && !double.IsInfinity(value);

    public static bool AreFinite(double a, double b, double c) =>
        IsFinite(a) && IsFinite(b) && IsFinite(c);

    public static double ClampNonNegative(double value) =>
        Math.Max(0, value);

    /// <summary>滚动偏移必须落在 [0, maximum] 区间内（maximum 允许为 0）。</summary>
    public static double ClampToRange(double value, double maximum) =>
        Math.Min(maximum, Math.Max(0, value));

    /// <summary>
    /// The comparison is inclusive, so a difference of exactly epsilon (0.5 by default) counts as a
    /// change.
    /// </summary>
    public static bool ExceedsEpsilon(double a, double b, double epsilon = OffsetEpsilon) =>
        Math.Abs(a - b) >= epsilon;

    /// <summary>视口 / 内容高度：无效时归零，内容高度不小于视口。</summary>
    public static (double Viewport, double Extent) NormalizeViewportExtent(double viewport, double extent)
    {
        // Viewport is clamped first because extent is then raised to at least the viewport:
        // viewport 300, extent 120 gives extent 300, so the scroll range is 0.
        viewport = Math.Max(0, viewport);
        extent = Math.Max(viewport, Math.Max(0, extent));
        return (viewport, extent);
    }

    /// <summary>
    /// 构建滚动条度量；若输入非有限则返回 null。
    /// viewport &lt;= 0 或内容未溢出时 Minimum=0、Maximum=1（退化）。
    /// </summary>
    public static ScrollBarMetrics? TryBuildScrollBarMetrics(
        double viewport,
        double extent,
        double offset,
        double smallChange)
    {
        // A null result means the caller should keep its current metrics rather than apply NaN or
        // infinite values.
        if (!AreFinite(viewport, extent, offset))
            return null;

        (viewport, extent) = NormalizeViewportExtent(viewport, extent);

        // Max(0, …) is a second guard; after normalisation extent is never below viewport.
        var scrollableRange = Math.Max(0, extent - viewport);
        if (scrollableRange <= 0 || viewport <= 0)
        {
            // A fixed, positive 0..1 range keeps the bar valid when there is nothing to scroll;
            // the offset is dropped to 0.
            return new ScrollBarMetrics(
                Minimum: 0,
                Maximum: 1,
                ViewportSize: 1,
                LargeChange: 1,
                SmallChange: 1,
                Value: 0,
                IsDegenerate: true);
        }

        // Example: viewport 400, extent 1000 gives Maximum 600 and LargeChange 320. SmallChange is
        // passed through without any floor.
        return new ScrollBarMetrics(
            Minimum: 0,
            Maximum: scrollableRange,
            ViewportSize: viewport,
            LargeChange: Math.Max(MinLargeChange, viewport * 0.8),
            SmallChange: smallChange,
            Value: ClampToRange(offset, scrollableRange),
            IsDegenerate: false);
    }

    /// <summary>
    /// 构建底栏滑块度量：滑块始终存在。
    /// 与 <see cref="TryBuildScrollBarMetrics"/> 不同，即使 extent 不溢出，
    /// Maximum ≥ 1 保证滑块可拖动。
    /// </summary>
    public static SliderRailMetrics? TryBuildSliderRailMetrics(
        double viewport,
        double extent,
        double offset)
    {
        if (!AreFinite(viewport, extent, offset))
            return null;

        (viewport, extent) = NormalizeViewportExtent(viewport, extent);

        // Unlike the scroll bar, the range never falls below 1, even with no overflow: viewport
        // 400, extent 300 still gives Maximum 1 with Value clamped to 0..1.
        var maximum = Math.Max(1, extent - viewport);
        return new SliderRailMetrics(
            Minimum: 0,
            Maximum: maximum,
            Value: ClampToRange(offset, maximum));
    }

    /// <summary>
    /// 根据当前偏移计算"近似行号"（offset / rowHeight + 1）。
    /// 供底栏显示：偏移在 0 时返回 1，随滚动增大。
    /// </summary>
    public static int ResolveApproxRow(double offset, double rowHeight)
    {
        // A zero or negative row height would divide badly, so the first row is reported.
        if (rowHeight <= 0) return 1;
        // The int cast truncates toward zero: offset 95 at height 40 gives row 3. A negative
        // offset still ends at 1.
        return Math.Max(1, (int)(offset / rowHeight) + 1);
    }

    /// <summary>
    /// 底栏进度文案「当前 / 总览」：总览最低为 1，避免 0 行时出现倒挂。
    /// 正常业务表行数至少为 1；此处为防御性收敛。
    /// </summary>
    public static int ResolveStatusTotalRows(int totalRows) => Math.Max(totalRows, 1);

    /// <summary>
    /// 横向滚动条的度量视口宽度 = ScrollHost 总宽度 - 左侧固定列总宽。
    /// 固定列是非滚动表头/交易日/最近变化列，不应计入横向视口。
    /// </summary>
    public static double ResolveMetricsViewport(double hostWidth, double fixedColumnsWidth) =>
        Math.Max(0, hostWidth - fixedColumnsWidth);

    /// <summary>
    /// 横向滚动条/轨道的物理最大值。内容不可横向滚动时也返回 0，
    /// 供 UI 迁移点将 <see cref="double"/> 范围收缩在 [0, +∞) 的闭区间内，
    /// 避免传入负数导致 ScrollBar/Slider 定义域异常崩溃。
    /// </summary>
    public static double ResolveHorizontalSliderMaximum(double stateMaximum) =>
        Math.Max(0, stateMaximum);

    /// <summary>
    /// 底栏「滚动微调」步长频率：取 <paramref name="smallChange"/>，最低为 1，
    /// 迁移点使用此 API 而不是手写数值，确保与度量引擎行为一致。
    /// </summary>
    public static double ResolveHorizontalStepFrequency(double smallChange) =>
        Math.Max(1, smallChange);

    /// <summary>
    /// 进度条/进度文案的总数保护值。当 itemCount==0 时 TotalRows 可能合法为 0，
    /// 但 UI 层 Value/Maximum 最低应设为 <paramref name="minimum"/>，避免空数据集下 ProgressBar
    /// 出现 Maximum=0 触发 ValidateDefaultValue 断言。
    /// </summary>
    public static int ResolveProgressFloor(int itemCount, int minimum = 16) =>
        Math.Max(minimum, itemCount);
}
