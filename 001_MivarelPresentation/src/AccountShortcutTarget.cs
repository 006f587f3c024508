namespace Mivarel.Presentation;

/// <summary>
/// 账户快捷入口 / 菜单项的目标。
/// </summary>
public enum AccountShortcutTarget
{
    AccountOverview,
    AccountCenter,
    AccountManager,
    AccountRelativeSwitch,
    AccountSwitch,
    AccountSync,
    FavoriteFunds,
    MoneyFavoriteFunds,
    AccountAssets,
    AccountReport,
    AccountHelp,
    AccountCreate,
    AccountTradeOperation,
    Placeholder
}
