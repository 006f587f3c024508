/*
 * Status texts for the redeem dialog, used when the fee table is missing or fails to load, or when
 * there is no holding. Each is read through UiMessages.Get with a default text.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>Redeem deal dialog status copy.</summary>
public static class RedeemDealDialogCopyPresenter
{
    public static string FeeTableMissingUseDefault => UiMessages.Get("RedeemDealDialogFeeTableMissingUseDefault", "未取到费率表，使用默认值");
    public static string FeeTableFetchFailedUseDefault => UiMessages.Get("RedeemDealDialogFeeTableFetchFailedUseDefault", "费率表拉取失败，使用默认值");
    public static string NoHolding => UiMessages.Get("RedeemDealDialogNoHolding", "无持仓");
}
