/*
 * Checks each kind of deal draft (purchase, redemption, dividend, share adjustment, timed
 * purchase, cash and conversion) before it is used. Each method returns the first problem as a
 * failed DealValidationResult carrying a user-facing message, or Ok once every check passes.
 * Checks run in a fixed order, so an early failure such as a missing fund code hides any later
 * ones. Purchase, redemption and conversion checks reuse DealFeeCalculator to derive shares, clamp
 * requested shares and judge manually entered amounts. A null draft throws instead of failing.
 */
namespace Mivarel.Presentation.Accounts.Deals;

/// <summary>买卖前校验。</summary>
public static class DealInputValidator
{
    public static DealValidationResult ValidatePurchase(DealPurchaseDraft draft)
    {
        ArgumentNullException.ThrowIfNull(draft);

        if (!draft.FundCodeOk || string.IsNullOrWhiteSpace(draft.FundCode))
        {
            return DealValidationResult.Fail(BuildPurchaseError(draft.IsSubscribe));
        }

        // The nav is checked before the share is derived, because the share calculation needs a
        // positive nav.
        if (!draft.NetNavOk || draft.NetNav <= 0)
        {
            return DealValidationResult.Fail("请重新确认日期，该天无净值");
        }

        if (draft.Amount <= 0 || double.IsNaN(draft.Amount) || double.IsInfinity(draft.Amount))
        {
            return DealValidationResult.Fail(BuildPurchaseError(draft.IsSubscribe));
        }

        if (double.IsNaN(draft.FeeRate) || double.IsInfinity(draft.FeeRate) || draft.FeeRate < 0)
        {
            return DealValidationResult.Fail(BuildPurchaseError(draft.IsSubscribe));
        }

        // A manually entered share overrides the derived one. In FixedAmount mode, a fee at or
        // above the amount gives a share of zero or less, so amount 500 with fee 1000 fails below.
        var share = draft.ManualShare ?? DealFeeCalculator.CalcPurchaseShare(
            draft.Amount,
            draft.FeeRate,
            draft.NetNav,
            draft.ChargeTiming,
            draft.FeeRateMode);
        if (share <= 0)
        {
            return DealValidationResult.Fail(BuildPurchaseError(draft.IsSubscribe));
        }

        return DealValidationResult.Ok();
    }

    public static DealValidationResult ValidateRedeem(DealRedeemDraft draft)
    {
        ArgumentNullException.ThrowIfNull(draft);

        if (!draft.FundCodeOk || string.IsNullOrWhiteSpace(draft.FundCode))
        {
            return DealValidationResult.Fail("赎回信息有误，请提供完整的赎回信息！");
        }

        if (!draft.NetNavOk || draft.NetNav <= 0)
        {
            return DealValidationResult.Fail("请重新确认赎回日期，该天无净值");
        }

        // Holdings under 0.01 count as no holding.
        if (draft.CurrentHoldShare < 0.01)
        {
            return DealValidationResult.Fail("该日该基金份额为0！");
        }

        // A request within 0.01 of the holding is replaced by the holding itself, and the check
        // below uses that replaced share.
        var (ok, shareToUse, clampMessage) = DealFeeCalculator.ClampRedeemShare(
            draft.RedeemShare,
            draft.CurrentHoldShare);
        if (!ok)
        {
            return DealValidationResult.Fail(clampMessage ?? "赎回份额不能大于当前持有份额！");
        }

        if (shareToUse <= 0)
        {
            return DealValidationResult.Fail("赎回信息有误，请提供完整的赎回信息！");
        }

        if (double.IsNaN(draft.FeeRatePercent) || draft.FeeRatePercent < 0)
        {
            return DealValidationResult.Fail("赎回信息有误，请提供完整的赎回信息！");
        }

        var (marketValue, _) = DealFeeCalculator.CalcRedeemAmountAndFee(
            shareToUse,
            draft.NetNav,
            draft.FeeRatePercent);

        // With a manual amount, the implied fee is gross minus that amount and must fall within
        // the calculator's range. For example, 1000 shares at nav 2 give 2000 gross; 1990 passes
        // with a fee of 10, while 900 fails because the fee of 1100 exceeds 1000. The computed
        // market value is used only when no manual amount is given.
        if (draft.ManualAmount is { } manualAmount)
        {
            var grossValue = shareToUse * draft.NetNav;
            var manualFee = grossValue - manualAmount;
            if (!DealFeeCalculator.IsRedeemManualAmountFeeReasonable(grossValue, manualFee))
            {
                return DealValidationResult.Fail("请仔细核对你的赎回金额！");
            }
        }
        else if (marketValue < 0)
        {
            return DealValidationResult.Fail("赎回信息有误，请提供完整的赎回信息！");
        }

        return DealValidationResult.Ok();
    }

    /// <summary>
    /// Purchase failures show the subscription wording when IsSubscribe is set and the purchase
    /// wording otherwise.
    /// </summary>
    public static string BuildPurchaseError(bool isSubscribe) =>
        isSubscribe ? "认购信息有误，请提供完整的认购信息！" : "申购信息有误，请提供完整的申购信息！";

    public static DealValidationResult ValidateDividend(DealDividendDraft draft)
    {
        ArgumentNullException.ThrowIfNull(draft);

        if (!draft.FundCodeOk || string.IsNullOrWhiteSpace(draft.FundCode))
        {
            return DealValidationResult.Fail("分红信息有误，请提供完整的分红信息！");
        }

        if (!draft.DividendEventFound)
        {
            return DealValidationResult.Fail("当日没有分红！");
        }

        if (draft.CurrentHoldShare < 0.01)
        {
            return DealValidationResult.Fail("该日该基金份额为0！");
        }

        // Reinvested dividends need a positive share and nav, while cash dividends need a positive
        // amount.
        if (draft.IsReinvest)
        {
            if (draft.ReinvestShare <= 0)
            {
                return DealValidationResult.Fail("请填写大于 0 的再投份额。");
            }

            if (!draft.NetNavOk || draft.NetNav <= 0)
            {
                return DealValidationResult.Fail("请填写大于 0 的再投净值。");
            }
        }
        else if (draft.Amount <= 0)
        {
            return DealValidationResult.Fail("请填写大于 0 的分红金额。");
        }

        return DealValidationResult.Ok();
    }

    public static DealValidationResult ValidateShareAdjust(DealShareAdjustDraft draft)
    {
        ArgumentNullException.ThrowIfNull(draft);

        if (!draft.FundCodeOk || string.IsNullOrWhiteSpace(draft.FundCode))
        {
            return DealValidationResult.Fail(
                draft.IsHbShareUpdate ? "货币份额信息有误，请提供完整信息！" : "拆分信息有误，请提供完整的拆分信息！");
        }

        // When IsHbShareUpdate is set, the split event, nav and holding checks are skipped.
        if (!draft.IsHbShareUpdate && !draft.SplitEventFound)
        {
            return DealValidationResult.Fail("该日没有拆分！");
        }

        if (!draft.IsHbShareUpdate && !draft.SplitNavOk)
        {
            return DealValidationResult.Fail("该日无净值！");
        }

        if (!draft.IsHbShareUpdate && draft.CurrentHoldShare < 0.01)
        {
            return DealValidationResult.Fail("拆分信息有误，请提供完整的拆分信息！");
        }

        if (draft.IsHbShareUpdate)
        {
            if (draft.FundIsMoney == false)
            {
                return DealValidationResult.Fail("该基金不是货币型基金，货币份额更新仅适用于货币型基金。");
            }

            // IsHbShareUpdate allows a zero share here. Splits instead need a change larger than
            // 0.01 in either direction, so negative split changes pass.
            if (draft.Share < 0)
            {
                return DealValidationResult.Fail("货币份额不能为负。");
            }
        }
        else if (Math.Abs(draft.Share) <= 0.01)
        {
            return DealValidationResult.Fail("请填写非 0 的拆分增加份额。");
        }

        return DealValidationResult.Ok();
    }

    public static DealValidationResult ValidateTimerBuy(DealTimerBuyDraft draft)
    {
        ArgumentNullException.ThrowIfNull(draft);

        if (!draft.FundCodeOk || string.IsNullOrWhiteSpace(draft.FundCode))
        {
            return DealValidationResult.Fail("定投信息有误，请提供完整的定投信息！");
        }

        if (draft.Amount <= 0)
        {
            return DealValidationResult.Fail("请填写大于 0 的定投金额。");
        }

        // 28 is the largest day that exists in every month.
        if (draft.PeriodDay is < 1 or > 28)
        {
            return DealValidationResult.Fail("每月定投日需为 1-28。");
        }

        return DealValidationResult.Ok();
    }

    public static DealValidationResult ValidateCash(DealCashDraft draft, decimal? maxWithdrawAmount = null)
    {
        ArgumentNullException.ThrowIfNull(draft);

        if (draft.Amount <= 0)
        {
            return DealValidationResult.Fail("请填写大于 0 的金额。");
        }

        // The cap applies only to withdrawals that are given a cap. A non-positive cap becomes 0,
        // so any withdrawal then fails.
        if (draft.IsWithdraw && maxWithdrawAmount is { } withdrawCap)
        {
            var capped = withdrawCap > 0 ? withdrawCap : 0m;
            if ((decimal)draft.Amount > capped)
            {
                return DealValidationResult.Fail(
                    $"取款金额不能超过资金余额（可取 {Mivarel.Application.AccountNumberFormat.Money(capped)} 元）。");
            }
        }

        return DealValidationResult.Ok();
    }

    public static DealValidationResult ValidateConvert(DealConvertDraft draft)
    {
        ArgumentNullException.ThrowIfNull(draft);

        if (!draft.OutFundCodeOk || string.IsNullOrWhiteSpace(draft.OutFundCode)
            || !draft.InFundCodeOk || string.IsNullOrWhiteSpace(draft.InFundCode))
        {
            return DealValidationResult.Fail("转出与转入基金代码均不能为空。");
        }

        // Trimming and ignoring case make " 000001" and "000001" count as the same fund.
        if (string.Equals(
                draft.OutFundCode.Trim(),
                draft.InFundCode.Trim(),
                StringComparison.OrdinalIgnoreCase))
        {
            return DealValidationResult.Fail("转出与转入基金代码不能相同。");
        }

        var outAmount = ResolveConvertAmount(draft.OutShare, draft.OutNav, draft.OutAmount);
        var inAmount = ResolveConvertAmount(draft.InShare, draft.InNav, draft.InAmount);
        // Each side needs a positive share or a positive resolved amount.
        if (draft.OutShare <= 0 && outAmount <= 0)
        {
            return DealValidationResult.Fail("转出份额与金额不能同时为空。");
        }

        if (draft.InShare <= 0 && inAmount <= 0)
        {
            return DealValidationResult.Fail("转入份额与金额不能同时为空。");
        }

        // The holding is checked only when a share above 0.01 is being converted out. The
        // redemption clamp message is reworded for conversion.
        if (draft.OutShare > 0.01)
        {
            if (draft.CurrentHoldShare < 0.01)
            {
                return DealValidationResult.Fail("该日转出基金份额为0！");
            }

            var (ok, _, msg) = DealFeeCalculator.ClampRedeemShare(draft.OutShare, draft.CurrentHoldShare);
            if (!ok)
            {
                return DealValidationResult.Fail(
                    msg?.Replace("赎回份额", "转出份额", StringComparison.Ordinal) ?? "转出份额不能大于当前持有份额！");
            }
        }

        return DealValidationResult.Ok();
    }

    /// <summary>
    /// A positive explicit amount wins. Otherwise share × nav is rounded to 2 decimals away from
    /// zero, so 333.33 × 1.2345 = 411.495885 becomes 411.50. The result is 0 when neither is
    /// available.
    /// </summary>
    public static double ResolveConvertAmount(double share, double nav, double amount)
    {
        if (amount > 0)
        {
            return amount;
        }

        if (share > 0 && nav > 0)
        {
            return Math.Round(share * nav, 2, MidpointRounding.AwayFromZero);
        }

        return 0;
    }
}
