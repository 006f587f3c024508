/*
 * Immutable records that carry minute bars and quotes in batches tagged with a starting and a next
 * version number, plus a snapshot of trading-day state. Minute bars also supply fallback open,
 * high and low values.
 */
namespace Mivarel.Application.AppNode;

public sealed record MarketMinuteBatch(
    long SinceVersion,
    long NextVersion,
    IReadOnlyList<MarketMinuteBar> Items);

public sealed record MarketMinuteBar(
    string Code,
    string TradeDate,
    int MinuteKey,
    double Price,
    double AvgPrice,
    double Volume,
    double Amount,
    double Open = 0d,
    double High = 0d,
    double Low = 0d)
{
    /// <summary>
    /// Open, High and Low default to zero, and any value not above zero falls back to Price. For
    /// example, with Open 0 and Price 10.5, EffectiveOpen is 10.5.
    /// </summary>
    public double EffectiveOpen => Open > 0d ? Open : Price;
    public double EffectiveHigh => High > 0d ? High : Price;
    public double EffectiveLow => Low > 0d ? Low : Price;
}

public sealed record MarketQuoteBatch(
    long SinceVersion,
    long NextVersion,
    string TradeDay,
    IReadOnlyList<MarketQuoteBar> Items);

public sealed record MarketQuoteBar(
    string Code,
    string TradeDate,
    double Last,
    double PrevClose,
    double Open,
    double High,
    double Low,
    double Volume,
    double Amount,
    string Source = "");

public sealed record MarketStateSnapshot(
    string TradeDay,
    string MarketPhase,
    bool DailySettled,
    long Version,
    string UpdatedAt);
