/*
 * Exposes the labels for the subscription (认购) and purchase (申购) rows of a purchase-calculation
 * dialog. Each property passes a key and a built-in default text to UiMessages.Get. Because these
 * are expression-bodied getters, every read calls UiMessages.Get again rather than caching the
 * text.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class PurchaseCalcDialogCopyPresenter
{
    public static string SubscribeTradeDate =>UiMessages.Get("PurchaseCalcDialogSubscribeTradeDate", "认购时间");
    public static string SubscribeNav =>UiMessages.Get("PurchaseCalcDialogSubscribeNav", "认购净值");
    public static string SubscribeAmount=>UiMessages.Get("PurchaseCalcDialogSubscribeAmount", "认购金额（元）");
    public static string SubscribeFeeRate =>UiMessages.Get("PurchaseCalcDialogSubscribeFeeRate", "认购费率");

    public static string PurchaseTradeDate =>UiMessages.Get("PurchaseCalcDialogPurchaseTradeDate", "申购时间");
    public static string PurchaseNav=>UiMessages.Get("PurchaseCalcDialogPurchaseNav", "申购净值");
    public static string PurchaseAmount =>UiMessages.Get("PurchaseCalcDialogPurchaseAmount", "申购金额（元）");
    public static string PurchaseFeeRate=>UiMessages.Get("PurchaseCalcDialogPurchaseFeeRate", "申购费率");
    /// <summary>
    /// The final-share labels follow the same key-plus-default pattern as the rows above; their
    /// default texts mark the share field as hand-editable.
    /// </summary>
    public static string SubscribeFinalShare=>UiMessages.Get("PurchaseCalcDialogSubscribeFinalShare", "认购最终份额（可手改）");
    public static string PurchaseFinalShare =>UiMessages.Get("PurchaseCalcDialogPurchaseFinalShare", "申购最终份额（可手改）");
}
