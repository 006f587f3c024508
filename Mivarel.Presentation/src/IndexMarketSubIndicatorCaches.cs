/*
 * Holds computed indicator series for sub-chart drawing; each property is null until a caller
 * assigns it.
 */
using Mivarel.Domain;

namespace Mivarel.Presentation;

public sealed class IndexMarketSubIndicatorCaches
{
    public IndexMarketIndicatorEngine.MacdSeries? Macd { get; set; }
    public IndexMarketIndicatorEngine.KdjSeries? Kdj { get; set; }
    public double[]? Rsi { get; set; }
    public IndexMarketSeriesCache? Series { get; set; }
    public IndexMarketIndicatorEngine.BollSeries? Boll { get; set; }
    public IndexMarketSarSeries? Sar { get; set; }
}
