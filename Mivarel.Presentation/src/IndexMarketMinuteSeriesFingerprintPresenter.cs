/*
 * Builds a '|'-joined key for an intraday series from the trade day, the point count, the last
 * point's minute key, price, average and volume, and the previous close. Only the last point is
 * sampled, so changing earlier points while keeping the count and the last values yields the same
 * key.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 分时当日轨迹缓存指纹（码头正文、价小窗与 MAUI 共用）。
/// </summary>
public static class IndexMarketMinuteSeriesFingerprintPresenter
{
    public static string Build(
        string tradeDay,
        IReadOnlyList<double> prices,
        IReadOnlyList<double> avgPrices,
        IReadOnlyList<int> minuteKeys,
        IReadOnlyList<double> volumes,
        double? prevClose)
    {
        var count = prices.Count;
        // Minute key, average and volume fall back to 0 when their list is shorter than prices, so
        // a shorter list does not cause an out-of-range read. The "R" format writes each double so
        // that it parses back to the same value.
        var lastMinute = count > 0 && minuteKeys.Count >= count ? minuteKeys[count - 1] : 0;
        var lastPrice = count > 0 ? prices[count - 1] : 0d;
        var lastAvg = count > 0 && avgPrices.Count >= count ? avgPrices[count - 1] : 0d;
        var lastVol = count > 0 && volumes.Count >= count ? volumes[count - 1] : 0d;
        return string.Join(
            '|',
            tradeDay ?? string.Empty,
            count.ToString(),
            lastMinute.ToString(),
            lastPrice.ToString("R"),
            lastAvg.ToString("R"),
            lastVol.ToString("R"),
            (prevClose ?? 0d).ToString("R"));
    }
}
