/*
 * Supplies the convert-deal dialog's fallback notices for missing or failed fee tables. Each
 * property passes a message key and a Chinese default text to UiMessages.Get on every access.
 */
using Mivarel.Domain;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class ConvertDealDialogCopyPresenter
{
    public static string OutFeeTableMissingUseDefault =>
        UiMessages.Get("ConvertDealDialogOutFeeTableMissingUseDefault", "转出基金未取到费率表，使用默认值");

    public static string OutFeeFetchFailedUseDefault =>
        UiMessages.Get("ConvertDealDialogOutFeeFetchFailedUseDefault", "转出费率拉取失败，使用默认值");

    public static string InFeeTableMissingUseDefault =>
        UiMessages.Get("ConvertDealDialogInFeeTableMissingUseDefault", "转入基金未取到费率表，使用默认值");
}
