/*
 * Immutable adjusted NAV for one fund on one trade date, tagged with calculation revision and
 * batch id.
 */
namespace Mivarel.Domain.Recalculation;

public sealed record FundNavAdjustedRow(
    string FundCode,
    DateOnly TradeDate,
    double AdjNav,
    int CalcRevision,
    string CalcBatchId,
    DateTimeOffset UpdatedAt);
