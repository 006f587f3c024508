/*
 * Supplies the texts for the top-bar client switch entry, each read through UiMessages.Get with a
 * message key and a default text. The switch label is taken from the icon glyph copy, so it stays
 * equal to the text that the glyph lookup matches.
 */
namespace Mivarel.Presentation;

/// <summary>一账户一账本：顶栏客户切换入口文案。</summary>
public static class AccountWorkbenchAccountSwitcherCopyPresenter
{
    public static string SwitchLabel => AccountWorkbenchIconGlyphsCopyPresenter.Switch;

    public static string TooltipSwitchClient =>
        Mivarel.Application.Ui.UiMessages.Get("AccountWorkbenchAccountSwitcherTooltipSwitchClient", "切换客户（一客户一账本）");

    public static string NeedLogin =>
        Mivarel.Application.Ui.UiMessages.Get("AccountWorkbenchAccountSwitcherNeedLogin", "请先登录");

    public static string NoClientYet =>
        Mivarel.Application.Ui.UiMessages.Get("AccountWorkbenchAccountSwitcherNoClientYet", "尚无客户，请先新建");

    /// <summary>
    /// Uses the invariant culture, and the client name fills the {0} slot of whichever message text
    /// resolves.
    /// </summary>
    public static string FormatCurrentClient(string name)
        => string.Format(
            System.Globalization.CultureInfo.InvariantCulture,
            Mivarel.Application.Ui.UiMessages.Get("AccountWorkbenchAccountSwitcherFormatCurrentClient", "当前客户：{0}"),
            name);
}
