/*
 * Holds the close, volume and amount arrays of one bar series and memoises moving averages over
 * them per period. FromBars builds the three arrays from OHLC bars. Each average kind has its own
 * dictionary keyed by period, so repeated requests for one period return the same array.
 * ComputeCount rises only on real computations, which lets callers see cache hits. The returned
 * arrays are the cached instances, so writing into one changes it for every later caller.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 单根 K 线数组缓存（SMA/EMA/量均），避免切周期或叠加指标时对全量序列重复计算。
/// </summary>
public sealed class IndexMarketSeriesCache
{
    private readonly Dictionary<int, double[]> _priceSma = new();
    private readonly Dictionary<int, double[]> _priceEma = new();
    private readonly Dictionary<int, double[]> _volumeSma = new();
    private readonly Dictionary<int, double[]> _amountSma = new();
    private readonly double[] _priceCloses;
    private readonly double[] _volumeValues;
    private readonly double[] _amountValues;

    public IndexMarketSeriesCache(
        IReadOnlyList<double> priceCloses,
        IReadOnlyList<double> volumeValues,
        IReadOnlyList<double> amountValues)
    {
        // An argument that already is a double[] is kept by reference, not copied, so the caller
        // must not change it afterwards or cached averages stop matching the data.
        _priceCloses = priceCloses as double[] ?? priceCloses.ToArray();
        _volumeValues = volumeValues as double[] ?? volumeValues.ToArray();
        _amountValues = amountValues as double[] ?? amountValues.ToArray();
    }

    public static IndexMarketSeriesCache FromBars(IReadOnlyList<IndexMarketOhlcBar> bars)
    {
        var closes = new double[bars.Count];
        var vols = new double[bars.Count];
        var amounts = new double[bars.Count];
        for (var i = 0; i < bars.Count; i++)
        {
            closes[i] = bars[i].Close;
            vols[i] = bars[i].Volume;
            amounts[i] = bars[i].Amount;
        }

        return new IndexMarketSeriesCache(closes, vols, amounts);
    }

    public int ComputeCount { get; private set; }

    public IReadOnlyList<double> PriceCloses => _priceCloses;
    public IReadOnlyList<double> VolumeValues => _volumeValues;
    public IReadOnlyList<double> AmountValues => _amountValues;

    public double[] PriceSma(int period) => GetOrCompute(_priceSma, _priceCloses, period, ema: false);

    public double[] PriceEma(int period) => GetOrCompute(_priceEma, _priceCloses, period, ema: true);

    public double[] VolumeSma(int period) => GetOrComputeVolume(_volumeSma, _volumeValues, period);

    public double[] AmountSma(int period) => GetOrComputeVolume(_amountSma, _amountValues, period);

    private double[] GetOrCompute(
        Dictionary<int, double[]> map,
        double[] source,
        int period,
        bool ema)
    {
        // A period below 1 yields an empty array and is neither cached nor counted.
        if (period < 1)
        {
            return [];
        }

        if (map.TryGetValue(period, out var cached))
        {
            return cached;
        }

        var computed = ema
            ? IndexMarketIndicatorEngine.ComputeEma(source, period)
            : IndexMarketCandleMapper.ComputeSma(source, period);
        map[period] = computed;
        ComputeCount++;
        return computed;
    }

    private double[] GetOrComputeVolume(
        Dictionary<int, double[]> map,
        double[] source,
        int period)
    {
        if (period < 1)
        {
            return [];
        }

        if (map.TryGetValue(period, out var cached))
        {
            return cached;
        }

        // Volume and amount share this path, so both use the volume-specific average rather than
        // the price SMA.
        var computed = IndexMarketCandleMapper.ComputeVolumeSma(source, period);
        map[period] = computed;
        ComputeCount++;
        return computed;
    }
}
