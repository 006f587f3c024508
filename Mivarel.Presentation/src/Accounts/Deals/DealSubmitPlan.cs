/*
 * Static methods that turn each kind of deal draft into one request record for the store, with no
 * shared state and no required call order. Purchase, redeem and convert first resolve share,
 * amount and fee through DealFeeCalculator or DealInputValidator. The other kinds copy fields
 * directly and zero what they don't use. Every method rejects a null draft first, trims fund
 * codes, and turns each double into a decimal through ToDecimal, so NaN or infinity becomes zero
 * instead of throwing.
 */
namespace Mivarel.Presentation.Accounts.Deals;

/// <summary>将买卖草稿转换为 <see cref="Mivarel.Application.Accounts.LegacyDealAppendRequest"/>。</summary>
public static class DealSubmitPlan
{
    /// <summary>申购 / 认购。</summary>
    public static Mivarel.Application.Accounts.LegacyDealAppendRequest ToPurchaseAppendRequest(
        DealPurchaseDraft draft,
        int tradeDateYyyymmdd,
        double? overrideShare = null)
    {
        // A null draft throws ArgumentNullException here, before any field of it is read.
        ArgumentNullException.ThrowIfNull(draft);

        // Share priority: the caller's override, then the hand-entered share, then the estimate.
        var share = overrideShare
                    ?? draft.ManualShare
                    ?? DealFeeCalculator.CalcPurchaseShare(
                        draft.Amount,
                        draft.FeeRate,
                        draft.NetNav,
                        draft.ChargeTiming,
                        draft.FeeRateMode);
        // The resolved share is passed in, so an override or a manual share also reaches the fee
        // calculation and never only the stored share.
        var dealFee = DealFeeCalculator.CalcPurchaseDealFee(
            draft.Amount,
            draft.FeeRate,
            draft.NetNav,
            share,
            draft.ChargeTiming,
            draft.FeeRateMode);

        // Store deal types: 1 subscription, 2 purchase.
        var dealType = draft.IsSubscribe ? DealTypeCodes.Subscribe : DealTypeCodes.Purchase;
        // Data1 to Data3 carry charge timing, fee-rate mode and dividend mode as their integer
        // enum values, while Data4 to Data6 and RelatedDealId stay zero; a null remark becomes
        // empty.
        return new Mivarel.Application.Accounts.LegacyDealAppendRequest(
            DealType: dealType,
            FundCode: draft.FundCode.Trim(),
            TradeDate: tradeDateYyyymmdd,
            Amount: ToDecimal(draft.Amount),
            Share: ToDecimal(share),
            UnitNav: ToDecimal(draft.NetNav),
            DealFee: ToDecimal(dealFee),
            FeeRate: ToDecimal(draft.FeeRate),
            RelatedDealId: 0,
            Data1: (int)draft.ChargeTiming,
            Data2: (int)draft.FeeRateMode,
            Data3: (int)draft.DividendMode,
            Data4: 0,
            Data5: 0,
            Data6: 0,
            Remark: draft.Remark?.Trim() ?? string.Empty,
            SplitProp: 0m);
    }

    /// <summary>赎回。</summary>
    public static Mivarel.Application.Accounts.LegacyDealAppendRequest ToRedeemAppendRequest(
        DealRedeemDraft draft,
        int tradeDateYyyymmdd)
    {
        // Throws on a null draft before the clamp reads its shares.
        ArgumentNullException.ThrowIfNull(draft);

        // Uses the same clamp as validation, so a near-full redemption records exactly the held
        // shares.
        var share = DealFeeCalculator.ClampRedeemShare(draft.RedeemShare, draft.CurrentHoldShare).ClampedShare;
        // Market value and fee are both estimated from the clamped share, not the raw draft share,
        // so they match the share that is stored.
        var (marketValue, dealFee) = DealFeeCalculator.CalcRedeemAmountAndFee(
            share,
            draft.NetNav,
            draft.FeeRatePercent);

        // A hand-entered amount replaces the estimate, and the fee becomes the gross value minus
        // that amount.
        if (draft.ManualAmount is { } manual)
        {
            marketValue = manual;
            // Example: 100 shares at NAV 1.2 is a gross value of 120, so a manual amount of 119.4
            // gives a fee of 0.6; the fee rate stored below is still the draft percent.
            dealFee = share * draft.NetNav - manual;
        }

        // Redeem rows leave all six Data fields zero, and FeeRate keeps the percent exactly as
        // entered.
        return new Mivarel.Application.Accounts.LegacyDealAppendRequest(
            DealType: DealTypeCodes.Redeem,
            FundCode: draft.FundCode.Trim(),
            TradeDate: tradeDateYyyymmdd,
            Amount: ToDecimal(marketValue),
            Share: ToDecimal(share),
            UnitNav: ToDecimal(draft.NetNav),
            DealFee: ToDecimal(dealFee),
            FeeRate: ToDecimal(draft.FeeRatePercent),
            RelatedDealId: 0,
            Data1: 0,
            Data2: 0,
            Data3: 0,
            Data4: 0,
            Data5: 0,
            Data6: 0,
            Remark: draft.Remark?.Trim() ?? string.Empty,
            SplitProp: 0m);
    }

    /// <summary>现金分红 / 再投入。</summary>
    public static Mivarel.Application.Accounts.LegacyDealAppendRequest ToDividendAppendRequest(
        DealDividendDraft draft,
        int tradeDateYyyymmdd)
    {
        // Throws on a null draft before the type is chosen.
        ArgumentNullException.ThrowIfNull(draft);

        // Type 7 stores only reinvested share and NAV; type 6 stores only the cash amount.
        var dealType = draft.IsReinvest ? DealTypeCodes.DividendReinvest : DealTypeCodes.DividendCash;
        // With reinvestment the amount is forced to zero even when the draft carries one, and with
        // cash the share and NAV are forced to zero.
        var amount = draft.IsReinvest ? 0m : ToDecimal(draft.Amount);
        var share = draft.IsReinvest ? ToDecimal(draft.ReinvestShare) : 0m;
        var nav = draft.IsReinvest ? ToDecimal(draft.NetNav) : 0m;

        // Dividend rows never store a fee, a fee rate or the draft's remark.
        return new Mivarel.Application.Accounts.LegacyDealAppendRequest(
            DealType: dealType,
            FundCode: draft.FundCode.Trim(),
            TradeDate: tradeDateYyyymmdd,
            Amount: amount,
            Share: share,
            UnitNav: nav,
            DealFee: 0m,
            FeeRate: 0m,
            RelatedDealId: 0,
            Data1: 0,
            Data2: 0,
            Data3: 0,
            Data4: 0,
            Data5: 0,
            Data6: 0,
            Remark: "",
            SplitProp: 0m);
    }

    /// <summary>拆分 / 货币份额。</summary>
    public static Mivarel.Application.Accounts.LegacyDealAppendRequest ToShareAdjustAppendRequest(
        DealShareAdjustDraft draft,
        int tradeDateYyyymmdd)
    {
        // Throws on a null draft before the type is chosen.
        ArgumentNullException.ThrowIfNull(draft);

        // Type 10 is a money-fund share update and type 8 is a split; only a split stores a split
        // ratio.
        var dealType = draft.IsHbShareUpdate ? DealTypeCodes.UpdateHbShare : DealTypeCodes.Split;

        // Amount is always zero here; only share, NAV and, for a split, the ratio come from the
        // draft.
        return new Mivarel.Application.Accounts.LegacyDealAppendRequest(
            DealType: dealType,
            FundCode: draft.FundCode.Trim(),
            TradeDate: tradeDateYyyymmdd,
            Amount: 0m,
            Share: ToDecimal(draft.Share),
            UnitNav: ToDecimal(draft.NetNav),
            DealFee: 0m,
            FeeRate: 0m,
            RelatedDealId: 0,
            Data1: 0,
            Data2: 0,
            Data3: 0,
            Data4: 0,
            Data5: 0,
            Data6: 0,
            Remark: "",
            SplitProp: draft.IsHbShareUpdate ? 0m : ToDecimal(draft.SplitProp));
    }

    /// <summary>定投申购。</summary>
    public static Mivarel.Application.Accounts.LegacyDealAppendRequest ToTimerBuyAppendRequest(
        DealTimerBuyDraft draft,
        int tradeDateYyyymmdd)
    {
        // Throws on a null draft before any field is read.
        ArgumentNullException.ThrowIfNull(draft);

        // Only the amount, the period day in Data4 and a fixed 1 in Data6 are set; share, NAV and
        // fee stay zero.
        return new Mivarel.Application.Accounts.LegacyDealAppendRequest(
            DealType: DealTypeCodes.TimerBuy,
            FundCode: draft.FundCode.Trim(),
            TradeDate: tradeDateYyyymmdd,
            Amount: ToDecimal(draft.Amount),
            Share: 0m,
            UnitNav: 0m,
            DealFee: 0m,
            FeeRate: 0m,
            RelatedDealId: 0,
            Data1: 0,
            Data2: 0,
            Data3: 0,
            Data4: draft.PeriodDay,
            Data5: 0,
            Data6: 1,
            Remark: "",
            SplitProp: 0m);
    }

    /// <summary>充值 / 取款。</summary>
    public static Mivarel.Application.Accounts.LegacyDealAppendRequest ToCashAppendRequest(
        DealCashDraft draft,
        int tradeDateYyyymmdd)
    {
        // Throws on a null draft before any field is read.
        ArgumentNullException.ThrowIfNull(draft);

        // Cash rows have no fund code: 51 is a deposit and 52 a withdrawal.
        var dealType = draft.IsWithdraw ? DealTypeCodes.Withdraw : DealTypeCodes.Deposit;

        // The draft's fund code is not read, and only the amount is copied across.
        return new Mivarel.Application.Accounts.LegacyDealAppendRequest(
            DealType: dealType,
            FundCode: string.Empty,
            TradeDate: tradeDateYyyymmdd,
            Amount: ToDecimal(draft.Amount),
            Share: 0m,
            UnitNav: 0m,
            DealFee: 0m,
            FeeRate: 0m,
            RelatedDealId: 0,
            Data1: 0,
            Data2: 0,
            Data3: 0,
            Data4: 0,
            Data5: 0,
            Data6: 0,
            Remark: "",
            SplitProp: 0m);
    }

    /// <summary>基金转换。</summary>
    public static Mivarel.Application.Accounts.LegacyConvertDealRequest ToConvertRequest(
        DealConvertDraft draft,
        int tradeDateYyyymmdd)
    {
        // Throws on a null draft before any field is read.
        ArgumentNullException.ThrowIfNull(draft);

        // When the clamp is skipped, for an out share of 0.01 or less or a holding below 0.01,
        // this raw value is used unchanged.
        var outShare = draft.OutShare;
        // Clamping only happens when there is a share to clamp and a holding, as in validation.
        if (outShare > 0.01 && draft.CurrentHoldShare >= 0.01)
        {
            outShare = DealFeeCalculator.ClampRedeemShare(draft.OutShare, draft.CurrentHoldShare).ClampedShare;
        }

        // The out amount is resolved from the possibly clamped share. The in side uses the in
        // share as entered, since only the out side is checked against a holding.
        var outAmount = DealInputValidator.ResolveConvertAmount(outShare, draft.OutNav, draft.OutAmount);
        var inAmount = DealInputValidator.ResolveConvertAmount(draft.InShare, draft.InNav, draft.InAmount);
        // The out fee is a percent of the gross value; the in fee is taken from an amount that
        // already includes it. Example: 1015 at 1.5 percent gives a fee of 15.
        var outFee = outShare * draft.OutNav * draft.OutFeeRatePercent * 0.01;
        // Unlike the out fee, which ignores OutAmount and uses share times NAV, this fee follows
        // the resolved in amount. Example for the out side: 1000 shares at NAV 1.2 with 0.5
        // percent gives 1200 × 0.005 = 6.
        var inFee = inAmount * draft.InFeeRatePercent * 0.01 / (1 + draft.InFeeRatePercent * 0.01);

        // The in share is stored as entered, while the out share is the clamped value.
        return new Mivarel.Application.Accounts.LegacyConvertDealRequest(
            OutFundCode: draft.OutFundCode.Trim(),
            InFundCode: draft.InFundCode.Trim(),
            TradeDate: tradeDateYyyymmdd,
            OutShare: ToDecimal(outShare),
            OutUnitNav: ToDecimal(draft.OutNav),
            OutAmount: ToDecimal(outAmount),
            InShare: ToDecimal(draft.InShare),
            InUnitNav: ToDecimal(draft.InNav),
            InAmount: ToDecimal(inAmount),
            OutDealFee: ToDecimal(outFee),
            InDealFee: ToDecimal(inFee));
    }

    /// <summary>
    /// NaN or infinity becomes 0 because Convert.ToDecimal would throw on it.
    /// </summary>
    private static decimal ToDecimal(double value)
    {
        // Only NaN and the infinities are caught; a finite value beyond the decimal range still
        // throws OverflowException below.
        if (double.IsNaN(value) || double.IsInfinity(value))
        {
            return 0m;
        }

        // Convert.ToDecimal keeps at most 15 significant digits of the double, so very long
        // fractions are rounded at this step.
        return Convert.ToDecimal(value);
    }
}
