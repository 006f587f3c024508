/*
 * Fourteen targets numbered 0 to 13 in declaration order; AccountOverview is the default value and
 * Placeholder is last.
 */
namespace Mivarel.Presentation;

/// <summary>账户快捷入口 / 菜单项的目标。</summary>
public enum AccountShortcutTarget
{
    AccountOverview,
    AccountAssets,
    AccountReport,
    AccountCenter,
    AccountCreate,
    AccountManager,
    AccountSwitch,
    AccountRelativeSwitch,
    AccountSync,
    AccountTradeOperation,
    AccountHelp,
    FavoriteFunds,
    MoneyFavoriteFunds,
    Placeholder
}
