/*
 * Immutable redeem calculation result carrying Amount, DealFee and NetNav values.
 */
namespace Mivarel.Presentation.Accounts.Deals;

public sealed record DealRedeemCalcResult(
    double Amount,
    double DealFee,
    double NetNav);
