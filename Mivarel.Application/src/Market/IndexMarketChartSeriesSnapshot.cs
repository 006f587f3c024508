/*
 * Defines immutable chart data: a seven-part key for a chart session, one daily OHLC bar, and a
 * snapshot grouping daily bars with per-point series arrays and an optional previous close.
 */
using System.Collections.Immutable;
using System.Runtime.CompilerServices;

namespace Mivarel.Application.Market;

public readonly record struct IndexMarketChartSessionKey(
    string Surface,
    string AssetType,
    string Code,
    string ChartMode,
    string Period,
    string IndicatorSet,
    string QueryKey)
{
    /// <summary>
    /// Only Code, ChartMode and Period decide emptiness; a key with all other parts filled but
    /// Period blank still counts as empty.
    /// </summary>
    public bool IsEmpty => string.IsNullOrWhiteSpace(Code)
                           || string.IsNullOrWhiteSpace(ChartMode)
                           || string.IsNullOrWhiteSpace(Period);

    /// <summary>
    /// Null parts become empty strings, so a key holding only Code "A" renders as "||A||||".
    /// </summary>
    public override string ToString() => string.Join(
        '|',
        Surface ?? string.Empty,
        AssetType ?? string.Empty,
        Code ?? string.Empty,
        ChartMode ?? string.Empty,
        Period ?? string.Empty,
        IndicatorSet ?? string.Empty,
        QueryKey ?? string.Empty);
}

public readonly record struct IndexMarketChartOhlcBarDto(
    string TradeDate,
    double Open,
    double High,
    double Low,
    double Close,
    double PrevClose,
    double Volume,
    double Amount);

/// <summary>
/// PrevClose is nullable, so a missing previous close stays distinct from zero.
/// </summary>
public sealed record IndexMarketChartSeriesSnapshot(
    string Fingerprint,
    string TradeDay,
    ImmutableArray<IndexMarketChartOhlcBarDto> DailyBars,
    ImmutableArray<double> Prices,
    ImmutableArray<double> AvgPrices,
    ImmutableArray<int> MinuteKeys,
    ImmutableArray<double> Volumes,
    ImmutableArray<double> Amounts,
    ImmutableArray<string> TradeDates,
    ImmutableArray<double> Opens,
    ImmutableArray<double> Highs,
    ImmutableArray<double> Lows,
    double? PrevClose,
    bool ServerNativeTf);
