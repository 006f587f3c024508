/*
 * Display row whose text fields are bound by property name through
 * FundRatingColumnCatalog.ResolveBindingPath.
 */
namespace Mivarel.Presentation;

public sealed record FundRatingListRowView(
    string FundCode,
    string FundName,
    string StarText,
    string PeerRankText,
    string CagrText,
    string MaxDrawdownText,
    string SharpeText,
    string CompanyName,
    string StrategyTypeName,
    string? PrimaryFundCode);
