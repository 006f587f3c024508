/*
 * Gives the height bounds for the result panel and small clamping helpers. ResolveMaxHeight
 * subtracts a chrome reserve from the root height and keeps the result between a floor and a cap.
 * The remaining methods return the larger or smaller of two ints, or clamp a negative int, long or
 * decimal to zero.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 结果区纵向取值（下限 / 上限 / 预留）；DIP。
/// </summary>
public static class DealCalcResultPanelLayoutPresenter
{
    public const double FloorHeight = 320.0;
    public const double CapHeight = 664.0;
    public const double WindowChromeReserve = 160.0;

    /// <summary>主窗口 Root 高度用于估算结果卡片上限。</summary>
    public static double ResolveMaxHeight(double rootHeight)
    {
        // For example, root 1000 gives 840, which is capped to 664. Root 400 gives 240, which is
        // raised to the floor of 320. The floor wins even when the root is smaller than the floor.
        var fromRoot = rootHeight - WindowChromeReserve;
        var capped = fromRoot < CapHeight ? fromRoot : CapHeight;
        return capped < FloorHeight ? FloorHeight : capped;
    }

    /// <summary>
    /// Plain integer comparison; ties return a.
    /// </summary>
    public static int MaxYmd(int a, int b)
    {
        return a >= b ? a : b;
    }

    public static int MinYmd(int a, int b)
    {
        return a <= b ? a : b;
    }

    public static int MaxInt(int a, int b)
    {
        return a >= b ? a : b;
    }

    /// <summary>
    /// Negative values become zero, while zero and positive values pass through unchanged.
    /// </summary>
    public static int MaxZero(int value)
    {
        return value >= 0 ? value : 0;
    }

    public static long MaxZero(long value)
    {
        return value >= 0L ? value : 0L;
    }

    public static decimal MaxZero(decimal value)
    {
        return value >= 0m ? value : 0m;
    }
}
