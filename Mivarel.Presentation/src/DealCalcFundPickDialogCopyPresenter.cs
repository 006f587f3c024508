/*
 * Supplies the fund-pick dialog's empty-state texts through UiMessages.Get, with Chinese defaults.
 */
using Mivarel.Domain;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class DealCalcFundPickDialogCopyPresenter
{
    public static string IndexNotReady => UiMessages.Get("DealCalcFundPickDialogIndexNotReady", "基金索引未就绪");

    public static string NoMatch => UiMessages.Get("DealCalcFundPickDialogNoMatch", "无匹配基金");
}
