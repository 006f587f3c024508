/*
 * Turns downloaded byte counts into a whole percentage inside a chosen band of the 0–100 progress
 * scale.
 */
using System;

namespace Mivarel.Application.NavStore;

/// <summary>下载等阶段在 0–100 内按字节比例插值（无 IO）。</summary>
public static class NavBinSyncProgressMath
{
    public static int ClampPercent(int percent)
    {
        return percent < 0 ? 0 : (percent > 100 ? 100 : percent);
    }

    /// <summary>
    /// 将 received/total 映射到 <paramref name="bandStart"/>…<paramref name="bandEnd"/>（含两端）。
    /// 未知总长时返回 <paramref name="bandStart"/>。
    /// </summary>
    public static int MapDownloadPercent(long received, long total, int bandStart = 10, int bandEnd = 80)
    {
        // An unknown or zero total, or an empty or inverted band, reports the band start.
        if (total <= 0L || bandEnd <= bandStart)
        {
            return ClampPercent(bandStart);
        }

        var t = Math.Clamp((double)received / total, 0d, 1d);
        // For received 50, total 100 and the default band 10–80, t is 0.5 and the result is 10 +
        // 35 = 45.
        var p = bandStart + (int)Math.Round((bandEnd - bandStart) * t);
        return ClampPercent(p);
    }
}
