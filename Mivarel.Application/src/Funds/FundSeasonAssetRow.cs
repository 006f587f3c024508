/*
 * Immutable row that pairs each of five nullable asset percentages for one fund with a matching
 * text field.
 */
namespace Mivarel.Application.Funds;

public sealed record FundSeasonAssetRow(
    string FundCode,
    string FundName,
    double? StockPct,
    double? BondPct,
    double? CashPct,
    double? OtherPct,
    double? WarrantPct,
    string StockText,
    string BondText,
    string CashText,
    string OtherText,
    string WarrantText);
