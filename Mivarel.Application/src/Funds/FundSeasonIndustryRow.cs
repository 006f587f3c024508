/*
 * Immutable row holding a fund's top two named entries, each with a text field and a nullable
 * percentage.
 */
namespace Mivarel.Application.Funds;

public sealed record FundSeasonIndustryRow(
    string FundCode,
    string FundName,
    string Top1Name,
    string Top1Text,
    double? Top1Pct,
    string Top2Name,
    string Top2Text,
    double? Top2Pct);
