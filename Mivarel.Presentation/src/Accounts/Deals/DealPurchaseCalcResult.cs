/*
 * Immutable purchase calculation result carrying Share, DealFee and NetNav values.
 */
namespace Mivarel.Presentation.Accounts.Deals;

public sealed record DealPurchaseCalcResult(
    double Share,
    double DealFee,
    double NetNav);
