/*
 * Turns shortcut text, or a shortcut target plus tab text, into an AccountWorkbenchRoute. Tab text
 * is trimmed, and a blank tab is replaced by a per-target default before the target selects a
 * route factory. Only the trade-operation target branches further: tab text that names a legacy
 * deal type opens the legacy deal entry, and any other text becomes a server-pending route tagged
 * with a command kind. TryResolveLegacyDealType is public and also maps each accepted label to a
 * DealTypeCodes value.
 */
using Mivarel.Application.Ui;
using Mivarel.Presentation.Accounts.Deals;

namespace Mivarel.Presentation;

public static class AccountWorkbenchRoutePresenter
{
    /// <summary>
    /// The raw text goes to AccountShortcutTextHelper.ResolveTarget to pick the target, and the
    /// same text, trimmed, is passed on as the tab.
    /// </summary>
    public static AccountWorkbenchRoute Resolve(string? targetTab)
    {
        var normalizedTargetTab = NormalizeTargetTab(targetTab);
        return Resolve(AccountShortcutTextHelper.ResolveTarget(targetTab), normalizedTargetTab);
    }

    /// <summary>
    /// Normalizing again is harmless, because trimming an already trimmed string changes nothing.
    /// </summary>
    public static AccountWorkbenchRoute Resolve(AccountShortcutTarget target, string? targetTab)
    {
        var normalizedTargetTab = NormalizeTargetTab(targetTab);
        // A blank or null tab takes the target's default; for example, AccountSync gets
        // DefaultSyncAccount. An unlisted target gets an empty default.
        if (string.IsNullOrWhiteSpace(normalizedTargetTab))
        {
            normalizedTargetTab = ResolveDefaultTargetTab(target);
        }

        // Most targets map straight to one route factory that carries the tab. Any target not
        // listed gives an Unsupported route.
        return target switch
        {
            AccountShortcutTarget.AccountOverview
                => AccountWorkbenchRoute.AccountOverview(normalizedTargetTab),
            AccountShortcutTarget.AccountCenter
                => AccountWorkbenchRoute.AccountCenter(normalizedTargetTab),
            AccountShortcutTarget.AccountManager
                => AccountWorkbenchRoute.LegacyAccountManage(normalizedTargetTab),
            AccountShortcutTarget.AccountRelativeSwitch
                => AccountWorkbenchRoute.LegacyAccountRelativeSwitch(normalizedTargetTab),
            AccountShortcutTarget.AccountSwitch
                => AccountWorkbenchRoute.SwitchAccount(normalizedTargetTab),
            AccountShortcutTarget.AccountSync
                => AccountWorkbenchRoute.RefreshAccount(normalizedTargetTab),
            AccountShortcutTarget.FavoriteFunds
                => AccountWorkbenchRoute.FavoriteFunds(normalizedTargetTab),
            AccountShortcutTarget.MoneyFavoriteFunds
                => AccountWorkbenchRoute.MoneyFavoriteFunds(normalizedTargetTab),
            AccountShortcutTarget.AccountAssets
                => AccountWorkbenchRoute.AccountAssets(normalizedTargetTab),
            AccountShortcutTarget.AccountReport
                => AccountWorkbenchRoute.AccountReport(normalizedTargetTab),
            AccountShortcutTarget.AccountHelp
                => AccountWorkbenchRoute.Help(normalizedTargetTab),
            AccountShortcutTarget.AccountCreate
                => AccountWorkbenchRoute.LegacyAccountCreate(normalizedTargetTab),
            AccountShortcutTarget.AccountTradeOperation
                => ResolveTradeOperationRoute(normalizedTargetTab),
            _ => AccountWorkbenchRoute.Unsupported(normalizedTargetTab),
        };
    }

    private static AccountWorkbenchRoute ResolveTradeOperationRoute(string normalizedTargetTab)
    {
        // Only the success flag matters here: the deal type found is discarded, and the route
        // keeps the tab text. Because this check runs first, a label it accepts never reaches
        // ResolveServerCommandKind.
        if (TryResolveLegacyDealType(normalizedTargetTab, out var dealType))
        {
            return AccountWorkbenchRoute.LegacyDealEntry(normalizedTargetTab);
        }

        return AccountWorkbenchRoute.ServerPending(
            normalizedTargetTab,
            ResolveServerCommandKind(normalizedTargetTab));
    }

    /// <summary>
    /// Compares the text exactly, without trimming, against the action labels and aliases in a
    /// fixed order and returns the first match. When nothing matches it returns false and leaves
    /// dealType at 0.
    /// </summary>
    public static bool TryResolveLegacyDealType(string? targetTab, out int dealType)
    {
        dealType = 0;
        if (targetTab == AccountWorkbenchDefinitionCopyPresenter.ActionSubscribe)
        {
            dealType = DealTypeCodes.Subscribe;
            return true;
        }

        if (targetTab == AccountWorkbenchDefinitionCopyPresenter.ActionPurchase)
        {
            dealType = DealTypeCodes.Purchase;
            return true;
        }

        if (targetTab == AccountWorkbenchDefinitionCopyPresenter.ActionRedeem)
        {
            dealType = DealTypeCodes.Redeem;
            return true;
        }

        // The convert action maps to the outgoing side of a conversion, ConvertOut.
        if (targetTab == AccountWorkbenchDefinitionCopyPresenter.ActionConvert)
        {
            dealType = DealTypeCodes.ConvertOut;
            return true;
        }

        if (targetTab == AccountWorkbenchDefinitionCopyPresenter.ActionSip)
        {
            dealType = DealTypeCodes.TimerBuy;
            return true;
        }

        // The plain dividend action and the cash-dividend alias both give DividendCash.
        // Reinvestment is reachable only through its alias below.
        if (targetTab == AccountWorkbenchDefinitionCopyPresenter.ActionDividend
            || targetTab == AccountWorkbenchRouteCopyPresenter.AliasCashDividend)
        {
            dealType = DealTypeCodes.DividendCash;
            return true;
        }

        if (targetTab == AccountWorkbenchRouteCopyPresenter.AliasReinvestDividend)
        {
            dealType = DealTypeCodes.DividendReinvest;
            return true;
        }

        if (targetTab == AccountWorkbenchDefinitionCopyPresenter.ActionSplit)
        {
            dealType = DealTypeCodes.Split;
            return true;
        }

        // The money-share action and its alias both map to UpdateHbShare.
        if (targetTab == AccountWorkbenchDefinitionCopyPresenter.ActionMoneyShare
            || targetTab == AccountWorkbenchRouteCopyPresenter.AliasUpdateMoneyShare)
        {
            dealType = DealTypeCodes.UpdateHbShare;
            return true;
        }

        if (targetTab == AccountWorkbenchDefinitionCopyPresenter.ActionDeposit)
        {
            dealType = DealTypeCodes.Deposit;
            return true;
        }

        if (targetTab == AccountWorkbenchDefinitionCopyPresenter.ActionWithdraw)
        {
            dealType = DealTypeCodes.Withdraw;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Supplies the tab used when the caller gave none. AccountCenter and AccountManager share the
    /// account-manage alias.
    /// </summary>
    private static string ResolveDefaultTargetTab(AccountShortcutTarget target) => target switch
    {
        AccountShortcutTarget.AccountOverview => AccountWorkbenchSectionCopyPresenter.AliasAccountOverview,
        AccountShortcutTarget.AccountCenter => AccountWorkbenchSectionCopyPresenter.AliasAccountManage,
        AccountShortcutTarget.AccountManager => AccountWorkbenchSectionCopyPresenter.AliasAccountManage,
        AccountShortcutTarget.AccountCreate => AccountWorkbenchRouteCopyPresenter.DefaultCreateAccount,
        AccountShortcutTarget.AccountRelativeSwitch => AccountWorkbenchRouteCopyPresenter.DefaultNextAccount,
        AccountShortcutTarget.AccountSwitch => AccountWorkbenchRouteCopyPresenter.DefaultSwitchAccount,
        AccountShortcutTarget.AccountSync => AccountWorkbenchRouteCopyPresenter.DefaultSyncAccount,
        AccountShortcutTarget.FavoriteFunds => AccountWorkbenchRouteCopyPresenter.DefaultFavoriteFunds,
        AccountShortcutTarget.MoneyFavoriteFunds => AccountWorkbenchRouteCopyPresenter.DefaultMoneyFavoriteFunds,
        AccountShortcutTarget.AccountAssets => AccountWorkbenchSectionCopyPresenter.AliasAssetsPage,
        AccountShortcutTarget.AccountReport => AccountWorkbenchRouteCopyPresenter.DefaultAccountReport,
        AccountShortcutTarget.AccountTradeOperation => AccountWorkbenchRouteCopyPresenter.DefaultTradeEntry,
        AccountShortcutTarget.AccountHelp => AccountWorkbenchRouteCopyPresenter.DefaultOnlineHelp,
        _ => string.Empty,
    };

    /// <summary>
    /// Null, empty or whitespace-only text becomes empty; anything else is trimmed, so " x "
    /// becomes "x".
    /// </summary>
    private static string NormalizeTargetTab(string? targetTab) => !string.IsNullOrWhiteSpace(targetTab)
        ? targetTab.Trim()
        : string.Empty;

    /// <summary>
    /// Picks the server command for a trade-operation tab that was not a legacy deal. The
    /// create-account default gives AccountCreate, the deposit and withdraw labels give FundsWrite,
    /// and every other text gives TradeWrite.
    /// </summary>
    private static AccountWorkbenchServerCommandKind ResolveServerCommandKind(string targetTab)
    {
        if (targetTab == AccountWorkbenchRouteCopyPresenter.DefaultCreateAccount)
        {
            return AccountWorkbenchServerCommandKind.AccountCreate;
        }

        if (targetTab == AccountWorkbenchDefinitionCopyPresenter.ActionDeposit
            || targetTab == AccountWorkbenchDefinitionCopyPresenter.ActionWithdraw)
        {
            return AccountWorkbenchServerCommandKind.FundsWrite;
        }

        return AccountWorkbenchServerCommandKind.TradeWrite;
    }
}
