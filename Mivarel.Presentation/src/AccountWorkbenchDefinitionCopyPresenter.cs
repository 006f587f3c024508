/*
 * Provides the display texts for the ten transaction actions, each resolved through UiMessages.Get
 * on every read. It also provides a longer menu label for the money-share action and a tooltip
 * that joins the trade-operations label with all ten actions. The toolbar definition uses these
 * strings as tab targets, and the glyph lookup uses them as keys, comparing them by value. If two
 * actions ever resolve to the same text, they become indistinguishable there.
 */
namespace Mivarel.Presentation;

/// <summary>工作台页签与交易动作文案。</summary>
public static class AccountWorkbenchDefinitionCopyPresenter
{
    public static string ActionSubscribe => Mivarel.Application.Ui.UiMessages.Get("AccountWorkbenchDefinitionActionSubscribe", "认购");
    public static string ActionPurchase => Mivarel.Application.Ui.UiMessages.Get("AccountWorkbenchDefinitionActionPurchase", "申购");
    public static string ActionRedeem => Mivarel.Application.Ui.UiMessages.Get("AccountWorkbenchDefinitionActionRedeem", "赎回");
    public static string ActionConvert => Mivarel.Application.Ui.UiMessages.Get("AccountWorkbenchDefinitionActionConvert", "转换");
    public static string ActionSip => Mivarel.Application.Ui.UiMessages.Get("AccountWorkbenchDefinitionActionSip", "定投");
    public static string ActionDividend => Mivarel.Application.Ui.UiMessages.Get("AccountWorkbenchDefinitionActionDividend", "分红");
    public static string ActionSplit => Mivarel.Application.Ui.UiMessages.Get("AccountWorkbenchDefinitionActionSplit", "拆分");
    public static string ActionMoneyShare => Mivarel.Application.Ui.UiMessages.Get("AccountWorkbenchDefinitionActionMoneyShare", "货币份额");
    public static string ActionDeposit => Mivarel.Application.Ui.UiMessages.Get("AccountWorkbenchDefinitionActionDeposit", "存款");
    public static string ActionWithdraw => Mivarel.Application.Ui.UiMessages.Get("AccountWorkbenchDefinitionActionWithdraw", "取款");
    /// <summary>交易动作菜单中「货币份额」条目的长标签。</summary>
    public static string ActionMoneyShareMenuLabel => Mivarel.Application.Ui.UiMessages.Get("AccountWorkbenchDefinitionActionMoneyShareMenuLabel", "更新货币基金份额");
    /// <summary>
    /// With the defaults this yields 交易操作：认购 / 申购 / … / 取款. The full-width colon follows the label,
    /// and the ten actions appear in the same order as the menu.
    /// </summary>
    public static string TradeOpsTooltip => AccountWorkbenchIconGlyphsCopyPresenter.TradeOperations + "：" + string.Join(" / ",
        ActionSubscribe, ActionPurchase, ActionRedeem, ActionConvert, ActionSip, ActionDividend, ActionSplit, ActionMoneyShare, ActionDeposit, ActionWithdraw);
}
