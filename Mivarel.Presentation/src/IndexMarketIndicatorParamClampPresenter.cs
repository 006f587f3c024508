/*
 * Defines the allowed ranges for indicator parameters and the clamping helpers that the parameter
 * dialog applies to opacity, periods, colour indices and line thickness. Out-of-range input is
 * pulled to the nearest bound rather than rejected.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 指标参数窗口：可调范围、钳制与厚度吸附（与 WinUI NumberBox 解耦）。
/// </summary>
public static class IndexMarketIndicatorParamClampPresenter
{
    /// <summary>不透明度最小值（5%）。</summary>
    public const double OpacityMin = 0.05;

    /// <summary>不透明度最大值（100%）。</summary>
    public const double OpacityMax = 1.0;

    /// <summary>MA 周期最小值。</summary>
    public const int MaPeriodMin = 1;

    /// <summary>MA 周期最大值。</summary>
    public const int MaPeriodMax = 500;

    /// <summary>成交量均线最小周期。</summary>
    public const int VolPeriodMin = 2;

    /// <summary>成交量均线最大周期。</summary>
    public const int VolPeriodMax = 500;

    /// <summary>线条厚度最小整数档。</summary>
    public const int ThicknessMin = 1;

    /// <summary>线条厚度最大整数档。</summary>
    public const int ThicknessMax = 4;

    /// <summary>闭区间钳制整数。</summary>
    public static int ClampInt(int value, int min, int max) => System.Math.Clamp(value, min, max);

    /// <summary>闭区间钳制浮点。</summary>
    public static double ClampDouble(double value, double min, double max) => System.Math.Clamp(value, min, max);

    /// <summary>配色下标钳制到调色板长度（含空板时 0）。</summary>
    public static int ClampColorIndex(int colorIndex, int paletteLength)
    {
        // An empty palette, or a negative length, gives index 0 instead of calling Clamp with max
        // below min, which would throw.
        if (paletteLength > 0)
        {
            // For example, colour index 9 with a palette of 8 becomes 7, and -3 becomes 0.
            return System.Math.Clamp(colorIndex, 0, paletteLength - 1);
        }

        return 0;
    }

    /// <summary>归一化不透明度到 0～1（≤0 视为 1；下限 5%）。</summary>
    public static double NormalizeOpacity(double opacity)
        => System.Math.Clamp(opacity > 0 ? opacity : 1.0, OpacityMin, OpacityMax);

    /// <summary>钳制不透明度（下限 5%）。</summary>
    public static double ClampOpacity(double opacity)
        => System.Math.Clamp(opacity, OpacityMin, OpacityMax);

    /// <summary>0～1 → 百分比整数（opacity × 100 四舍五入）。</summary>
    public static int OpacityToPercent(double opacity)
        => (int)System.Math.Round(ClampOpacity(opacity) * 100.0);

    /// <summary>百分比 → 0～1（5～100%）。</summary>
    public static double OpacityFromPercent(double percent)
        => ClampOpacity(percent / 100.0);

    /// <summary>厚度吸附最近整数档（距离相同时取较小档）。</summary>
    public static int SnapThickness(double width, int min = ThicknessMin, int max = ThicknessMax)
    {
        // Reversed bounds are swapped so the loop below still runs over a valid range.
        if (max < min)
        {
            (max, min) = (min, max);
        }

        var snapped = min;
        var best = System.Math.Abs(width - min);
        // Scans each integer step from min+1 to max and keeps the closest one. Values outside the
        // range snap to an end, so 7.0 gives 4 and -3 gives 1.
        for (var n = min + 1; n <= max; n++)
        {
            var delta = System.Math.Abs(width - n);
            // The strict less-than keeps the earlier, smaller step on a tie, so 2.5 gives 2. A NaN
            // width never compares smaller and returns min.
            if (delta < best)
            {
                best = delta;
                snapped = n;
            }
        }

        return snapped;
    }

    /// <summary>四舍五入并钳制到闭区间。</summary>
    public static int RoundClamp(double value, int min, int max)
        => System.Math.Clamp((int)System.Math.Round(value), min, max);

    /// <summary>NumberBox 大步长（不小于 1）。</summary>
    public static double NumberBoxLargeChange(double step) => System.Math.Max(step, 1);
}
