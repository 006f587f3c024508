/*
 * Holds the data the trend chart draws and inspects. This covers the values, unit NAVs, dates,
 * change percentages and optional x ratios, the history and guzhi flags, two text fields, and
 * dividend and split events. Clear returns every one of these to its empty state.
 */
using Mivarel.Domain.NavStore;

namespace Mivarel.Presentation;

/// <summary>行情趋势折线图的内存数据状态。</summary>
public sealed class FundDetailTrendSeriesState
{
    public IReadOnlyList<double> Values { get; set; } = Array.Empty<double>();
    public IReadOnlyList<double> UnitNavValues { get; set; } = Array.Empty<double>();
    public IReadOnlyList<DateTime> Dates { get; set; } = Array.Empty<DateTime>();
    public bool IsHistoryBacked { get; set; }
    public bool IsGuZhiBacked { get; set; }
    public IReadOnlyList<double?> ChangePct { get; set; } = Array.Empty<double?>();
    /// <summary>
    /// PointCount follows Values only, so the other lists do not affect it even when their lengths
    /// differ.
    /// </summary>
    public int PointCount => Values.Count;
    public bool HasPoints => PointCount > 0;
    /// <summary>与估值时间线对齐的 0～1 X 比例（与 <see cref="Values"/> 等长）；null 表示按索引等距。</summary>
    public IReadOnlyList<double>? XRatios { get; set; }

    public void Clear()
    {
        Values = Array.Empty<double>();
        UnitNavValues = Array.Empty<double>();
        Dates = Array.Empty<DateTime>();
        IsHistoryBacked = false;
        IsGuZhiBacked = false;
        ChangePct = Array.Empty<double?>();
        // XRatios becomes null rather than an empty list, and the x mapping treats null as even
        // spacing by index.
        XRatios = null;
        GuZhiTheme = string.Empty;
        GzTimeline = string.Empty;
        Dividends = Array.Empty<FundDividendEventRow>();
        Splits = Array.Empty<FundSplitEventRow>();
    }

    public string GuZhiTheme { get; set; } = string.Empty;
    public string GzTimeline { get; set; } = string.Empty;
    public IReadOnlyList<FundDividendEventRow> Dividends { get; set; } = Array.Empty<FundDividendEventRow>();
    public IReadOnlyList<FundSplitEventRow> Splits { get; set; } = Array.Empty<FundSplitEventRow>();
}
