/*
 * Supplies the top-bar and page-header icon labels, each read through UiMessages.Get on every
 * access. AccountWorkbenchIconGlyphs.Of matches texts against these values, and Switch also serves
 * as the client switcher's label, so the glyph lookup and the button resolve the same string.
 */
namespace Mivarel.Presentation;

/// <summary>工作台顶栏与页头图标文案。</summary>
public static class AccountWorkbenchIconGlyphsCopyPresenter
{
    public static string Create => Mivarel.Application.Ui.UiMessages.Get("AccountWorkbenchIconGlyphsCreate", "新建");
    public static string PrevAccount => Mivarel.Application.Ui.UiMessages.Get("AccountWorkbenchIconGlyphsPrevAccount", "上一账户");
    public static string Switch => Mivarel.Application.Ui.UiMessages.Get("AccountWorkbenchIconGlyphsSwitch", "切换");
    public static string Sync => Mivarel.Application.Ui.UiMessages.Get("AccountWorkbenchIconGlyphsSync", "同步");
    public static string TradeOperations => Mivarel.Application.Ui.UiMessages.Get("AccountWorkbenchIconGlyphsTradeOperations", "交易操作");
    public static string Help => Mivarel.Application.Ui.UiMessages.Get("AccountWorkbenchIconGlyphsHelp", "帮助");
}
