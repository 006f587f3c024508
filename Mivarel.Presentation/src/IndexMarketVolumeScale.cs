using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivarel.Presentation;

/// <summary>Smooth volume bar sizing without dropping session data or taking a hard min/max range.</summary>
public static class IndexMarketVolumeScale
{
    /// <summary>
    /// Returns 0 for no positive finite volumes; under 8 samples the plain maximum is used.
    /// </summary>
    public static double ResolveMax(IReadOnlyList<double> volumes)
    {
        if(volumes is null || volumes.Count == 0)
        {
            return 0;
        }

        var ordered = volumes.Where(v => v > 0 && double.IsFinite(v)).OrderBy(v => v).ToArray();
        if(ordered.Length == 0)
        {
            return 0;
        }

        if(ordered.Length < 8)
        {
            return ordered[^1];
        }

        // Ceiling-based 95th percentile: with 20 values, index 18 of 0 to 19.
        var percentileIndex = Math.Clamp((int)Math.Ceiling(ordered.Length * 0.95) - 1, 0, ordered.Length - 1);
        var percentileValue = ordered[percentileIndex];
        var peak = ordered[^1];

        // Do not compress the whole session when one bar dominates.
        if(peak > percentileValue * 3)
        {
            // When the peak exceeds three times the percentile, the scale becomes 1.15 times the
            // percentile, but never less than the value just below it, so the outlier clips
            // instead of flattening every other bar.
            return Math.Max(percentileValue * 1.15, ordered[Math.Max(0, percentileIndex - 1)]);
        }

        return peak;
    }

    /// <summary>Cap extreme bars for cumulative MA curves so the overview polyline stays on screen.</summary>
    public static double[] CapValuesForMa(IReadOnlyList<double> values, double cap)
    {
        if(values is null || values.Count == 0)
        {
            return Array.Empty<double>();
        }

        var capped = new double[values.Count];
        // A non-positive or non-finite cap copies values as they are; NaN and infinities are never
        // capped.
        if(cap <= 0 || !double.IsFinite(cap))
        {
            for(var index = 0; index < values.Count; index++)
            {
                capped[index] = values[index];
            }

            return capped;
        }

        for(var index = 0; index < values.Count; index++)
        {
            var value = values[index];
            capped[index] = double.IsFinite(value) && value > cap ? cap : value;
        }

        return capped;
    }
}
