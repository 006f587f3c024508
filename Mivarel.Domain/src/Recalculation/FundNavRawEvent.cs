/*
 * Immutable raw NAV row for one fund and trade date, carrying dividend, split and revision data.
 */
namespace Mivarel.Domain.Recalculation;

public sealed record FundNavRawEvent(
    string FundCode,
    DateOnly TradeDate,
    double? UnitNav,
    double? AccNav,
    double DividendCash,
    double SplitRatio,
    string EventType,
    int SourceRevision,
    DateTimeOffset UpdatedAt);
