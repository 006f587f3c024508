/*
 * Enumerates how index chart data can arrive and what applying that data may decide.
 */
namespace Mivarel.Application.Market;

public enum IndexMarketChartArrivalKind
{
    RestFull,
    WsIncrement,
    OlderPage,
}

public enum IndexMarketChartApplyDecision
{
    Reject,
    WriteCacheOnly,
    ApplyCurrent,
}
