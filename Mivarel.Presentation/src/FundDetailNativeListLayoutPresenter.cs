/*
 * Sizes native list areas to hold only whole rows. Available height is host height minus chrome;
 * dividing by row height and flooring gives the row count, which is multiplied back into an exact
 * list height. For example, host 130 with chrome 24 leaves 106; at row height 26 that is 4 rows
 * and a list height of 104. A half-DIP epsilon filters out changes too small to matter. NaN means
 * "no explicit height", and ShouldApplyHeight never applies it.
 */
namespace Mivarel.Presentation;

/// <summary>拉伸区动态行数 · 窗口等比自适应 native 列表区域。</summary>
public static class FundDetailNativeListLayoutPresenter
{
    public const double SizeEpsilon = 0.5;

    /// <summary>族内同口径表头高度 · 行高 24 + 行距 2 → 每整条物理行 26 DIP。</summary>
    public const double PeerHeaderHeight = 22d;

    public const double PeerRowSpacing = 2d;

    public const double PeerRowHeight = 24d;

    public const double PeerChrome = 24d;

    /// <summary>净值曲线段列表 · header 20px · 不加 peer spacing · 每行 20px。</summary>
    public const double NavHeaderHeight = 20d;

    public const double NavRowHeight = 20d;

    /// <summary>
    /// Filtered only when both width and height move by less than epsilon. A change of 0.5 or more
    /// in either dimension passes.
    /// </summary>
    public static bool IsSizeChangeFiltered(double previousWidth, double previousHeight, double newWidth, double newHeight, double epsilon = SizeEpsilon) =>
        Math.Abs(newHeight - previousHeight) < epsilon && Math.Abs(newWidth - previousWidth) < epsilon;

    public static bool ExceedsEpsilon(double a, double b, double epsilon = SizeEpsilon) => Math.Abs(a - b) > epsilon;

    public static bool IsHostHeightReady(double hostHeight, double epsilon = SizeEpsilon) => hostHeight > epsilon;

    /// <summary>
    /// A hidden area gets a minimum height of 0 rather than the host height.
    /// </summary>
    public static double ResolveMinHeight(bool isVisible, double hostHeight) => isVisible ? hostHeight : 0d;

    /// <summary>实测卡片高度减去固定 chrome(标题 / header / padding · 不含父级 host).</summary>
    public static double ResolveAvailableHeight(double hostHeight, double chromeHeight) =>
        hostHeight > chromeHeight ? hostHeight - chromeHeight : 0d;

    /// <summary>净值拉伸区宿主高 · 外框可见且已测量时用外框实高 · 否则用 tab 内容宿主高.</summary>
    public static double ResolveNavStretchHostHeight(
        bool frameVisible,
        double frameActualHeight,
        double tabContentHostHeight,
        double epsilon = SizeEpsilon) =>
        frameVisible && frameActualHeight > epsilon ? frameActualHeight : tabContentHostHeight;

    /// <summary>向下取整可容纳的完整行数.</summary>
    public static int ResolveFullRows(double availableHeight, double rowHeight)
    {
        // A non-positive row height or available height gives 0 rows, avoiding division by zero
        // and negative counts.
        if (rowHeight <= 0 || availableHeight <= 0)
        {
            return 0;
        }

        return (int)Math.Floor(availableHeight / rowHeight);
    }

    /// <summary>完整行高 · fullRows*rowHeight · 非 0 才设 · 否则 NaN。</summary>
    public static double ResolveExactListHeight(int fullRows, double rowHeight)
    {
        // Zero rows yields NaN, which ShouldApplyHeight refuses to apply, leaving the current
        // height in place.
        return fullRows <= 0 ? double.NaN : fullRows * rowHeight;
    }

    public static bool ShouldApplyHeight(
        double currentHeight,
        double desiredHeight,
        double epsilon = SizeEpsilon)
    {
        if (double.IsNaN(desiredHeight))
        {
            return false;
        }

        // A NaN current height always takes the desired height. Otherwise only a difference above
        // 0.5 is applied.
        return double.IsNaN(currentHeight) || Math.Abs(currentHeight - desiredHeight) > epsilon;
    }
}
