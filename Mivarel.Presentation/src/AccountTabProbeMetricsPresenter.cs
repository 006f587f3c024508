/*
 * Rounds memory figures and clamps a raw input-lag delta for display.
 */
using System;

namespace Mivarel.Presentation;

/// <summary>账号页探针单位换算与输入滞后展示钳制（纯展示层）。</summary>
public static class AccountTabProbeMetricsPresenter
{
    public static double RoundMb(double value, int digits = 1) =>
        Math.Round(value, digits);

    /// <param name="skewFloorMs">排除过冷钟偏差下限。</param>
    /// <param name="skewCeilMs">排除过热钟偏差上限。</param>
    public static long ResolveInputLagMs(
        long deltaRawMs,
        long skewFloorMs = -5000,
        long skewCeilMs = 300_000)
    {
        // A delta at or beyond either bound returns -2; with the defaults, -5000 and 300000 both
        // do. Negative values between the bounds become 0.
        if (deltaRawMs <= skewFloorMs || deltaRawMs >= skewCeilMs)
            return -2;
        if (deltaRawMs < 0)
            return 0;
        return deltaRawMs;
    }
}
