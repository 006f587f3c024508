namespace Mivarel.Presentation;

/// <summary>
/// 盘面 Skia <c>Surface</c> 的纯布局/滚动换算：不触碰 <c>SKBitmap</c>、<c>ScrollViewer</c> 等 UI 对象，
/// 供视图端把「测到的 DIP 尺寸」变成下一帧要 clamp/物化的 ExtentWidth、字号与 pan 阈值判据。
/// 这样单测能锁住「某行快切 SetItems + 复位纵横滚动时对哪些 getter 断言」而不必起 Skia 表面。
/// </summary>
public static class BoardPaintViewportLayoutPresenter
{
    public const double OffsetEpsilon = 0.01;
    /// <summary>
    /// Horizontal moves smaller than 4 px are not treated as panning, and exactly 4 px counts as a
    /// pan.
    /// </summary>
    public const double HorizontalPanThresholdPx = 4.0;
    public const double RowFontMin = 11.5;
    public const double RowFontMax = 13.0;

    /// <summary>相对当前快档 <see cref="BoardRetrospectFlags.BoardRowFontSize"/> 压缩后再夹到 RowFontMin/Max，对齐 WebForms <c>ResolveRowFontSize</c> 的「相对上调缩放」语义。</summary>
    public const double RowFontScale = 0.85;

    public static double NonNegative(double value) => Math.Max(0, value);

    /// <summary>物化 Skia 表面用的 1xN 维度：至少 1px，避免 <c>SKImageInfo(0,0)</c> 触发异常。</summary>
    public static float SurfaceExtent(double actual) => (float)Math.Max(1, actual);

    /// <summary>把滚动偏移限制在 <c>[0, max]</c>。</summary>
    public static double ClampOffset(double offset, double maxOffset)
        => Math.Clamp(offset, 0, maxOffset);

    /// <summary>相邻帧偏移差值是否 &lt; 0.01 DIP（对齐 Web <c>VerticalOffsetEpsilon</c>）：过滤浮点噪声，避免纯布局噪声触发全量重绘。</summary>
    public static bool OffsetUnchanged(double next, double current, double epsilon = OffsetEpsilon)
        => Math.Abs(next - current) < epsilon;

    /// <summary>将「整列表内容宽度 ExtentWidth」对照当前 Host 宽度求出的横向可滚动量 MaxHorizontalOffset = max(0, Extent-Host)（对齐 Web <c>_GetBoardHorizontalScrollMaxFunc</c>）。</summary>
    public static double ResolveMaxHorizontalOffset(double extentWidth, double hostWidth)
        => Math.Max(0, extentWidth - hostWidth);

    /// <summary>规范化当前 Skia <c>SurfaceRowHeight</c> 与配色随 <see cref="BoardRetrospectFlags.BoardRowFontSize"/> 同步的字号档位（对齐 Web <c>ResolveRowFontSize</c>：<see cref="RowFontScale"/> 压缩后再钳 [RowFontMin, RowFontMax]）。</summary>
    public static float ResolveRowFontSize(double boardRowFontSize)
        => (float)Math.Round(Math.Clamp(boardRowFontSize * RowFontScale, RowFontMin, RowFontMax), 1);

    /// <summary>横向滚动层宽度只能由 host 与固定列宽物化；缓存回灌不能提供事实基础（对齐 Web <c>ResolveScrollLayerWidth</c>）。</summary>
    public static float ResolveScrollLayerWidth(float hostWidth, float fixedWidth)
        => (float)Math.Max(0, hostWidth - fixedWidth);

    /// <summary>滚动列内文字可用宽（不含「栏间留白」本身）：扣除列左右 inset（对齐 Web <c>wt = width - 8f</c>）。</summary>
    public static float ResolveCellTextWidth(float columnWidth, float inset)
        => Math.Max(0, columnWidth - inset);

    /// <summary>同上，显式给出左右 pad（「总宽减 L 与 R」写法）。</summary>
    public static float ResolveCellTextWidth(float columnWidth, float padLeft, float padRight)
        => Math.Max(0, columnWidth - padLeft - padRight);

    public static bool ExceedsPanThreshold(double delta, double threshold = HorizontalPanThresholdPx)
        => Math.Abs(delta) >= threshold;

    /// <summary>折算分页步长：视口高除以行高，向下取整并减去 1 行作留白；rowHeight ≤ 0 时回落 1，matching Web <c>ResolvePageRows</c>。</summary>
    public static int ResolvePageRows(double viewportHeight, double rowHeight)
    {
        // This guard avoids dividing by zero or a negative height.
        if (rowHeight <= 0)
        {
            return 1;
        }

        // One row is kept as overlap. Example: 260 divided by 26 is 10 rows, so a page step is 9.
        // Small viewports still step at least 1.
        return Math.Max(1, (int)(viewportHeight / rowHeight) - 1);
    }

    /// <summary>计算后向上/下移一行的目标下标；count ≤ 0 时返回 0 作为安全回落，matching Web <c>ResolveAdjacentRow</c>。</summary>
    public static int ResolveAdjacentRow(int selectedRow, int count, int delta)
    {
        if (count <= 0)
        {
            return 0;
        }

        // With no selection, the move starts from row 0, so moving down selects row 1.
        var baseRow = selectedRow < 0 ? 0 : selectedRow;
        return Math.Clamp(baseRow + delta, 0, count - 1);
    }
}
