/*
 * Maps a toolbar or button text to an icon character meant to be drawn with the font named by
 * FontFamilyName. It compares the text against the current values of the section, action and
 * top-bar copy properties in a fixed order and returns the glyph of the first match. Text with no
 * match gets a single default glyph.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 工具栏/按钮图标字符（<c>FontFamily</c>「Segoe MDL2 Assets」，见 <see cref="FontFamilyName"/>）。
/// 未映射的文本返回默认图标 <c>U+E8A5</c>。
/// </summary>
public static class AccountWorkbenchIconGlyphs
{
    /// <summary>
    /// Callers must apply this font to the returned character for it to render as the intended
    /// icon.
    /// </summary>
    public const string FontFamilyName = "Segoe MDL2 Assets";

    /// <summary>
    /// Each call re-reads the copy properties through UiMessages until one matches, so texts later
    /// in the chain cost more lookups. The first matching branch wins, so if two copy texts resolve
    /// to the same string, the earlier glyph is used.
    /// </summary>
    public static string Of(string text)
    {
        // 文案来自运行时取值而非常量，故用 if 链而非 switch。
        if (text == AccountWorkbenchSectionCopyPresenter.SectionManage) return "\uE779"; // 账户管理
        if (text == AccountWorkbenchSectionCopyPresenter.SectionOverview) return "\uEB05"; // 账户概览
        if (text == AccountWorkbenchSectionCopyPresenter.SectionHoldings) return "\uE8A3"; // 基金持仓
        if (text == AccountWorkbenchSectionCopyPresenter.SectionTrade) return "\uE9F9"; // 交易流水
        if (text == AccountWorkbenchSectionCopyPresenter.SectionCash) return "\uE825"; // 现金流水
        if (text == AccountWorkbenchSectionCopyPresenter.SectionValuation) return "\uE70F"; // 当前估值
        if (text == AccountWorkbenchSectionCopyPresenter.SectionPeriod) return "\uE787"; // 区间收益
        if (text == AccountWorkbenchSectionCopyPresenter.SectionCurve) return "\uE9D2"; // 收益曲线
        if (text == AccountWorkbenchSectionCopyPresenter.SectionDiagnosis) return "\uE90F"; // 收益诊断
        if (text == AccountWorkbenchIconGlyphsCopyPresenter.Create) return "\uE8FA";
        if (text == AccountWorkbenchIconGlyphsCopyPresenter.PrevAccount) return "\uE76B";
        // The next-account text comes from the route copy presenter, unlike the previous-account
        // text above.
        if (text == AccountWorkbenchRouteCopyPresenter.DefaultNextAccount) return "\uE76C";
        if (text == AccountWorkbenchIconGlyphsCopyPresenter.Switch) return "\uE8AD";
        if (text == AccountWorkbenchIconGlyphsCopyPresenter.Sync) return "\uE895";
        // The trade-operations menu button and the subscribe action share one glyph.
        if (text == AccountWorkbenchIconGlyphsCopyPresenter.TradeOperations || text == AccountWorkbenchDefinitionCopyPresenter.ActionSubscribe) return "\uE8C7";
        if (text == AccountWorkbenchDefinitionCopyPresenter.ActionPurchase) return "\uE7BF";
        if (text == AccountWorkbenchDefinitionCopyPresenter.ActionRedeem) return "\uEB0F";
        if (text == AccountWorkbenchDefinitionCopyPresenter.ActionConvert) return "\uE8EE";
        if (text == AccountWorkbenchDefinitionCopyPresenter.ActionSip) return "\uE823";
        if (text == AccountWorkbenchDefinitionCopyPresenter.ActionDividend) return "\uE8EB";
        if (text == AccountWorkbenchDefinitionCopyPresenter.ActionSplit) return "\uE8C6";
        if (text == AccountWorkbenchDefinitionCopyPresenter.ActionMoneyShare) return "\uEAFC";
        if (text == AccountWorkbenchDefinitionCopyPresenter.ActionDeposit) return "\uEC59";
        if (text == AccountWorkbenchDefinitionCopyPresenter.ActionWithdraw) return "\uE896";
        if (text == AccountWorkbenchIconGlyphsCopyPresenter.Help) return "\uE897";
        // Unmatched text falls through to this default glyph.
        return "\uE8A5";
    }

}
