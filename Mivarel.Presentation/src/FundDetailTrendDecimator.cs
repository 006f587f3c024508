/*
 * Thins a series for drawing by splitting it into one bucket per whole plot pixel. For each bucket
 * it emits the start, the min and max in index order, and the end, so spikes survive. The output
 * indices are strictly ascending because consecutive duplicates are skipped, and the last point is
 * always included. Null means draw every point, which happens for fewer than 16 points, a width
 * under 8, or data not dense enough to thin.
 */
namespace Mivarel.Presentation;

public static class FundDetailTrendDecimator
{
    public static int[]? BuildIndices(IReadOnlyList<double> values, int count, double plotWidth)
    {
        if (values is null || count < 16 || plotWidth < 8d)
        {
            return null;
        }

        count = Math.Min(count, values.Count);
        var bucketCount = (int)Math.Floor(plotWidth);
        // With integer math, a width of 100 gives a threshold of 150, so 150 points return null
        // and 151 are thinned.
        if (bucketCount <= 0 || count <= bucketCount * 3 / 2)
        {
            return null;
        }

        var indices = new List<int>(bucketCount * 3);
        var lastEmitted = -1;

        void Emit(int index)
        {
            // Within a bucket start ≤ min/max ≤ end, and buckets advance in order, so checking
            // only the previous index is enough to avoid every repeat.
            if (index < 0 || index >= count || index == lastEmitted)
            {
                return;
            }

            lastEmitted = index;
            indices.Add(index);
        }

        for (var bucket = 0; bucket < bucketCount; bucket++)
        {
            var start = (int)Math.Floor(bucket * (double)count / bucketCount);
            // For example, 1000 points over 100 buckets give bucket 0 the range 0..9 and bucket 99
            // the range 990..999.
            var end = Math.Min((int)Math.Floor((bucket + 1) * (double)count / bucketCount) - 1, count - 1);
            if (end < start)
            {
                continue;
            }

            var minIndex = start;
            var maxIndex = start;
            for (var i = start + 1; i <= end; i++)
            {
                if (values[i] < values[minIndex])
                {
                    minIndex = i;
                }

                if (values[i] > values[maxIndex])
                {
                    maxIndex = i;
                }
            }

            var firstOfPair = Math.Min(minIndex, maxIndex);
            var secondOfPair = Math.Max(minIndex, maxIndex);
            Emit(start);
            Emit(firstOfPair);
            Emit(secondOfPair);
            Emit(end);
        }

        Emit(count - 1);
        return indices.ToArray();
    }
}
