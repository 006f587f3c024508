/*
 * One immutable daily bar per code and trade date, with prices and volumes as doubles.
 */
namespace Mivarel.Application.AppNode;

public sealed record MarketDailyBar(
    string Code,
    string TradeDate,
    double Open,
    double High,
    double Low,
    double Close,
    double PrevClose,
    double Volume,
    double Amount);
