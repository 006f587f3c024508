/*
 * Bundles four required, preformatted fund summary texts into one immutable value.
 */
namespace Mivarel.Application.Funds;


public sealed record FundDetailRailSnapshot(
    string LatestShareText,
    string HolderCountText,
    string CumulativeDividendText,
    string PurchaseStatusText);
