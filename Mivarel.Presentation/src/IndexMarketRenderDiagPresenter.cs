/*
 * Picks a nearest-rank percentile from render timing samples, ignoring zero and negative values
 * and returning 0 when none remain.
 */
namespace Mivarel.Presentation;

/// <summary>指数看板渲染诊断纯计算（P50/P95，与采样热路径解耦）。</summary>
public static class IndexMarketRenderDiagPresenter
{
    public static double Percentile(IReadOnlyList<double> samples, double p)
    {
        ArgumentNullException.ThrowIfNull(samples);
        if (samples.Count == 0)
        {
            return 0;
        }

        var sorted = new List<double>(samples.Count);
        for (var i = 0; i < samples.Count; i++)
        {
            var v = samples[i];
            if (v > 0)
            {
                sorted.Add(v);
            }
        }

        if (sorted.Count == 0)
        {
            return 0;
        }

        sorted.Sort();
        // With 5 positive samples, p = 0.5 gives index 2 (the median) and p = 0.95 gives
        // round(3.8) = 4; the clamp keeps p outside 0..1 in range.
        var index = (int)Math.Round((sorted.Count - 1) * p);
        index = Math.Clamp(index, 0, sorted.Count - 1);
        return sorted[index];
    }
}
