/*
 * Holds localized defaults and aliases used when routing workbench shortcuts. Each property calls
 * UiMessages.Get with a key and a Chinese fallback on every access.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>工作台快捷入口路由默认文案（别名/默认 tab）。</summary>
public static class AccountWorkbenchRouteCopyPresenter
{
    /// <summary>
    /// These are extra labels that AccountWorkbenchRoutePresenter.TryResolveLegacyDealType accepts
    /// alongside the standard action labels: cash dividend, reinvested dividend and money-share
    /// update.
    /// </summary>
    public static string AliasCashDividend => UiMessages.Get("AccountWorkbenchRouteAliasCashDividend", "现金分红");
    public static string AliasReinvestDividend => UiMessages.Get("AccountWorkbenchRouteAliasReinvestDividend", "红利再投");
    public static string AliasUpdateMoneyShare => UiMessages.Get("AccountWorkbenchRouteAliasUpdateMoneyShare", "更新货币份额");
    /// <summary>
    /// These are the default tabs that ResolveDefaultTargetTab substitutes when a shortcut arrives
    /// with a blank tab. ResolveServerCommandKind also matches DefaultCreateAccount to choose
    /// account creation.
    /// </summary>
    public static string DefaultCreateAccount => UiMessages.Get("AccountWorkbenchRouteDefaultCreateAccount", "新建账户");
    public static string DefaultNextAccount => UiMessages.Get("AccountWorkbenchRouteDefaultNextAccount", "下一账户");
    public static string DefaultSwitchAccount => UiMessages.Get("AccountWorkbenchRouteDefaultSwitchAccount", "切换账户");
    public static string DefaultSyncAccount => UiMessages.Get("AccountWorkbenchRouteDefaultSyncAccount", "账户同步");
    public static string DefaultFavoriteFunds => UiMessages.Get("AccountWorkbenchRouteDefaultFavoriteFunds", "自选基金");
    public static string DefaultMoneyFavoriteFunds => UiMessages.Get("AccountWorkbenchRouteDefaultMoneyFavoriteFunds", "自选货币基金");
    public static string DefaultAccountReport => UiMessages.Get("AccountWorkbenchRouteDefaultAccountReport", "账户报表");
    public static string DefaultTradeEntry => UiMessages.Get("AccountWorkbenchRouteDefaultTradeEntry", "交易录入");
    public static string DefaultOnlineHelp => UiMessages.Get("AccountWorkbenchRouteDefaultOnlineHelp", "联机帮助");
}
