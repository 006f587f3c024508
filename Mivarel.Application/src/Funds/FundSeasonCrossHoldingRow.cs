/*
 * Immutable row holding a stock, its fund count, and a nullable weight sum alongside its text
 * form.
 */
namespace Mivarel.Application.Funds;

public sealed record FundSeasonCrossHoldingRow(
    string StockCode,
    string StockName,
    int FundCount,
    double? WeightSum,
    string WeightSumText);
