/*
 * Immutable purchase-deal record that converts into the general append request.
 */
namespace Mivarel.Application.Accounts;

public sealed record LegacyPurchaseDealRequest(
    string FundCode,
    int TradeDate,
    decimal Amount,
    decimal Share,
    decimal UnitNav,
    decimal DealFee = 0m,
    decimal FeeRate = 0m)
{
    /// <summary>
    /// Deal type defaults to the calculator's purchase constant; unlisted append fields keep their
    /// zero or empty defaults.
    /// </summary>
    public LegacyDealAppendRequest ToAppendRequest(int dealType = LegacyAccountStatCalculator.DealPurchase) =>
        new(
            dealType,
            FundCode,
            TradeDate,
            Amount,
            Share,
            UnitNav,
            DealFee,
            FeeRate);
}
