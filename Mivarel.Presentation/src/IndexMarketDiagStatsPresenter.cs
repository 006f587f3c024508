/*
 * Computes a non-interpolated percentile over only the strictly positive diagnostic samples,
 * returning 0 when none exist.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 指数市场诊断用采样统计。对应 WinUI: <c>IndexMarketPage.xaml.cs</c> 中
/// <c>Percentile</c>。
///
/// 语义上有意「只保留正值、按四舍五入取序位、无插值」。
/// </summary>
public static class IndexMarketDiagStatsPresenter
{
    /// <summary>
    /// p-th 百分位（非插值、四舍五入序位）*仅*针对严格正样本；
    /// 空列表或无正样本时返回 0。
    /// </summary>
    public static double PercentilePositive(IReadOnlyList<double> samples, double p)
    {
        ArgumentNullException.ThrowIfNull(samples);

        var positives = new List<double>(samples.Count);
        for (int i = 0; i < samples.Count; i++)
        {
            double v = samples[i];
            if (v > 0) positives.Add(v);
        }

        if (positives.Count == 0) return 0;

        positives.Sort();
        // The rank is rounded, not interpolated: with 5 positives and p = 0.9, (5 - 1) × 0.9 = 3.6
        // rounds to index 4, the largest sample.
        int idx = (int)Math.Round((positives.Count - 1) * p);
        // The clamp keeps any p outside [0, 1] within the list's bounds.
        return positives[Math.Clamp(idx, 0, positives.Count - 1)];
    }
}
