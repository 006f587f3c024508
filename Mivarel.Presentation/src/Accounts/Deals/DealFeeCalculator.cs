/*
 * Estimates fund purchase shares, purchase fees and redemption proceeds locally, as static
 * arithmetic with no shared state. CalcPurchaseShare's result feeds CalcPurchaseDealFee, which
 * takes the fee as whatever part of the amount did not buy shares. DealInputValidator reuses the
 * share clamp and the fee range check. Fee rates are percentages, except in FixedAmount mode,
 * where feeRate is an absolute fee.
 */
namespace Mivarel.Presentation.Accounts.Deals;

/// <summary>买卖后估算费用（本地计算）。</summary>
public static class DealFeeCalculator
{
    /// <summary>
    /// Money funds default to no fee. Other funds get an absolute fee of 1000 in FixedAmount mode
    /// and a 1.5 percent rate in any other mode.
    /// </summary>
    public static double DefaultPurchaseFeeRate(DealFeeRateMode mode, bool isMoneyFund)
    {
        if (isMoneyFund)
        {
            return 0;
        }

        return mode == DealFeeRateMode.FixedAmount ? 1000 : 1.5;
    }

    public static double DefaultRedeemFeeRatePercent(bool isMoneyFund) =>
        isMoneyFund ? 0 : 0.5;

    public static double CalcPurchaseShare(
        double amount,
        double feeRate,
        double netNav,
        DealChargeTiming chargeTiming,
        DealFeeRateMode feeRateMode)
    {
        // A non-positive or non-finite nav would make the division meaningless, so the share falls
        // back to 0, which validators treat as invalid.
        if (netNav <= 0 || double.IsNaN(netNav) || double.IsInfinity(netNav))
        {
            return 0;
        }

        // Back-end charging takes no fee at purchase, so the whole amount buys shares.
        if (chargeTiming == DealChargeTiming.BackEnd)
        {
            return amount / netNav;
        }

        if (feeRateMode == DealFeeRateMode.FixedAmount)
        {
            return (amount - feeRate) / netNav;
        }

        // A percentage fee is charged on top of the net amount: 1015 at 1.5 percent and nav 1
        // gives 1015 / 1.015 = 1000 shares.
        return amount / (1 + feeRate * 0.01) / netNav;
    }

    public static double CalcPurchaseDealFee(
        double amount,
        double feeRate,
        double netNav,
        double share,
        DealChargeTiming chargeTiming,
        DealFeeRateMode feeRateMode)
    {
        if (chargeTiming == DealChargeTiming.BackEnd)
        {
            return 0;
        }

        if (feeRateMode == DealFeeRateMode.FixedAmount)
        {
            return feeRate;
        }

        // This only balances if share came from CalcPurchaseShare with the same inputs. Continuing
        // that example, 1015 - 1 × 1000 = 15.
        return amount - netNav * share;
    }

    public static (double MarketValue, double DealFee) CalcRedeemAmountAndFee(
        double redeemShare,
        double netNav,
        double feeRatePercent)
    {
        if (netNav <= 0 || double.IsNaN(netNav) || double.IsInfinity(netNav))
        {
            return (0, 0);
        }

        var grossValue = redeemShare * netNav;
        // The fee percent comes off the gross value: 1000 shares at nav 2 and 0.5 percent give
        // 2000 gross, 1990 paid out and a fee of 10.
        var marketValue = grossValue * (1 - feeRatePercent * 0.01);
        var dealFee = grossValue - marketValue;
        return (marketValue, dealFee);
    }

    public static (bool Ok, double ClampedShare, string? ErrorMessage) ClampRedeemShare(
        double requestedShare,
        double currentHoldShare)
    {
        // A request more than 0.01 above the holding fails. A request within 0.01 either way snaps
        // to the exact holding, so holding 100 and requesting 100.005 returns 100.
        var delta = currentHoldShare - requestedShare;
        if (delta < -0.01)
        {
            return (false, requestedShare, "赎回份额不能大于当前持有份额！");
        }

        if (Math.Abs(delta) <= 0.01)
        {
            return (true, currentHoldShare, null);
        }

        return (true, requestedShare, null);
    }

    public static bool IsRedeemManualAmountFeeReasonable(double marketValue, double dealFee)
    {
        if (marketValue <= 0)
        {
            return false;
        }

        // The fee must lie between -10 and 50 percent of the value, so a value of 1000 allows fees
        // from -100 to 500. A non-positive value always fails.
        return dealFee >= marketValue * -0.1 && dealFee <= marketValue * 0.5;
    }
}
