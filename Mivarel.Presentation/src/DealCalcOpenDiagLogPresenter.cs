/*
 * Returns fixed log tokens that name which deal-calculation dialog was opened.
 */
using Mivarel.Domain;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class DealCalcOpenDiagLogPresenter
{
    public static string BuildTimerBuyDialogLog()
    {
        return "timerbuy-dialog";
    }

    public static string BuildPurchaseOrRedeemDialogLog(bool isPurchase)
    {
        return isPurchase ? "purchase-dialog" : "redeem-dialog";
    }
}
