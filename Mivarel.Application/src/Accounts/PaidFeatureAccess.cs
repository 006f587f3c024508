/*
 * Holds one access flag per paid feature. FromIsPaid sets every flag to the same value.
 */
namespace Mivarel.Application.Accounts;
public sealed record PaidFeatureAccess(bool MarketTrend = false, bool AccountDiagnosis = false, bool AccountMulti = false, bool IndexAiReadout = false, bool RiskPortfolio = false)
{
    public static PaidFeatureAccess FromIsPaid(bool isPaid)
        => new(isPaid, isPaid, isPaid, isPaid, isPaid);
    /// <summary>
    /// Any feature value without a matching case is refused.
    /// </summary>
    public bool CanUse(PaidFeature feature)
        => feature switch
        {
            PaidFeature.MarketTrend => MarketTrend,
            PaidFeature.AccountDiagnosis => AccountDiagnosis,
            PaidFeature.AccountMulti => AccountMulti,
            PaidFeature.IndexAiReadout => IndexAiReadout,
            PaidFeature.RiskPortfolio => RiskPortfolio,
            _ => false,
        };
}
