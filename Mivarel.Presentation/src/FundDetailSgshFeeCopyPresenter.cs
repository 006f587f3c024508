/*
 * Supplies display text for fund fee details: plain labels for columns and fee kinds, and format
 * helpers for rates, summaries and the announcement date. Each value is looked up from UiMessages
 * by key with a Chinese default template and is read on every access rather than cached. The
 * format helpers fill templates with the invariant culture, so output does not depend on the
 * current culture.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class FundDetailSgshFeeCopyPresenter
{
    /// <summary>
    /// Column and fee-kind labels; the default text gives the Chinese term for each.
    /// </summary>
    public static string HoldingRange => UiMessages.Get("FundDetailSgshFeeHoldingRange", "持有区间");
    public static string ChargeMode => UiMessages.Get("FundDetailSgshFeeChargeMode", "收费方式");
    public static string FeeType => UiMessages.Get("FundDetailSgshFeeFeeType", "费用类型");
    public static string AmountRange => UiMessages.Get("FundDetailSgshFeeAmountRange", "金额区间");
    public static string Subscribe => UiMessages.Get("FundDetailSgshFeeSubscribe", "申购");
    public static string Management => UiMessages.Get("FundDetailSgshFeeManagement", "管理");
    public static string Offer => UiMessages.Get("FundDetailSgshFeeOffer", "认购");
    public static string FeeRate => UiMessages.Get("FundDetailSgshFeeFeeRate", "费率");
    public static string Redeem => UiMessages.Get("FundDetailSgshFeeRedeem", "赎回");
    /// <summary>
    /// Rate strings are inserted exactly as given; no number formatting happens here.
    /// </summary>
    public static string FormatSubscribeRate(string rate) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FdSgshFeeFormatSubscribeRate", "申购 {0}"), rate);
    public static string FormatRedeemRate(string rate) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FdSgshFeeFormatRedeemRate", "赎回 {0}"), rate);
    public static string FormatManagementRate(string rate) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FdSgshFeeFormatManagementRate", "管理 {0}"), rate);
    /// <summary>
    /// Fee types are joined with the Chinese enumeration comma before insertion. For example, count
    /// 3 with types ["申购","赎回"] gives "共 3 条费率 · 类型：申购、赎回" under the default template.
    /// </summary>
    public static string FormatFeeSummary(int count, IReadOnlyList<string> feeTypes) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FdSgshFeeFormatFeeSummary", "共 {0} 条费率 · 类型：{1}"), count, string.Join("、", feeTypes));
    public static string FormatRefSubscribe(string rate) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FdSgshFeeFormatRefSubscribe", "参考申购：{0}"), rate);
    /// <summary>
    /// The default templates for the suffix and holding variants wrap the second argument in
    /// full-width parentheses after the rate.
    /// </summary>
    public static string FormatRefSubscribeWithSuffix(string rate, string suffix) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FdSgshFeeFormatRefSubscribeWithSuffix", "参考申购：{0}（{1}）"), rate, suffix);
    public static string FormatRefRedeem(string rate) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FdSgshFeeFormatRefRedeem", "参考赎回：{0}"), rate);
    public static string FormatRefRedeemWithHolding(string rate, string holding) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FdSgshFeeFormatRefRedeemWithHolding", "参考赎回：{0}（{1}）"), rate, holding);
    /// <summary>
    /// The declare date is shown as passed in; no date parsing or formatting takes place.
    /// </summary>
    public static string FormatFeeDeclareDate(string declareDate) => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FdSgshFeeFormatFeeDeclareDate", "费率公告日：{0}"), declareDate);
}
