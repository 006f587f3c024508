/*
 * Maps a shortcut tab label to a target kind and to a mid-column status line. Both methods first
 * normalize the label, then test it with ordinal string equality against localized texts from
 * several copy presenters, in a fixed order where the first match wins. Because those texts come
 * from message lookups, two labels that resolve to the same text are decided by the earlier
 * branch. A label that matches nothing becomes the Placeholder target and gets a prefixed status
 * carrying the label itself.
 */
namespace Mivarel.Presentation;

public static class AccountShortcutTextHelper
{
    /// <summary>
    /// Page-kind titles are tested before section names, and section names before glyphs, route
    /// defaults and actions; the first equal text decides the target.
    /// </summary>
    public static AccountShortcutTarget ResolveTarget(string? targetTab)
    {
        var t = NormalizeTargetTab(targetTab);
        // Both long aliases give the same target, so the result does not say which way to switch;
        // the direction shows only in BuildShortcutMidStatus.
        if (t == AccountShortcutCopyPresenter.AliasPrevAccountLong
            || t == AccountShortcutCopyPresenter.AliasNextAccountLong)
            return AccountShortcutTarget.AccountRelativeSwitch;
        // Holdings, history holdings, trade flow and cash flow pages all count as the assets
        // target.
        if (t == AccountWorkbenchPageKindCopyPresenter.AssetsTitleHoldings
            || t == AccountWorkbenchPageKindCopyPresenter.TabHistoryHoldings
            || t == AccountWorkbenchPageKindCopyPresenter.TabTradeFlow
            || t == AccountWorkbenchPageKindCopyPresenter.TabCashFlow)
            return AccountShortcutTarget.AccountAssets;
        // Valuation, period, curve and diagnosis page titles all count as the report target.
        if (t == AccountWorkbenchPageKindCopyPresenter.ReportTitleValuation
            || t == AccountWorkbenchPageKindCopyPresenter.TabPeriodFull
            || t == AccountWorkbenchPageKindCopyPresenter.TabCurveFull
            || t == AccountWorkbenchPageKindCopyPresenter.TabDiagnosisFull)
            return AccountShortcutTarget.AccountReport;
        // The overview section and its alias both select the overview target.
        if (t == AccountWorkbenchSectionCopyPresenter.SectionOverview
            || t == AccountWorkbenchSectionCopyPresenter.AliasAccountOverview)
            return AccountShortcutTarget.AccountOverview;
        // The manage section and both its aliases, including the account-center alias, lead to the
        // account manager.
        if (t == AccountWorkbenchSectionCopyPresenter.SectionManage
            || t == AccountWorkbenchSectionCopyPresenter.AliasAccountManage
            || t == AccountWorkbenchSectionCopyPresenter.AliasAccountCenter)
            return AccountShortcutTarget.AccountManager;

        // Section labels reach the same assets and report targets as the page-kind labels above,
        // so either naming of a page resolves alike.
        if (t == AccountWorkbenchSectionCopyPresenter.SectionHoldings
            || t == AccountWorkbenchSectionCopyPresenter.SectionTrade
            || t == AccountWorkbenchSectionCopyPresenter.SectionCash
            || t == AccountWorkbenchSectionCopyPresenter.AliasAssetsPage)
            return AccountShortcutTarget.AccountAssets;
        if (t == AccountWorkbenchSectionCopyPresenter.SectionValuation
            || t == AccountWorkbenchSectionCopyPresenter.SectionPeriod
            || t == AccountWorkbenchSectionCopyPresenter.SectionCurve
            || t == AccountWorkbenchSectionCopyPresenter.SectionDiagnosis)
            return AccountShortcutTarget.AccountReport;

        // Each glyph is paired with the matching route default, so an icon label and a text label
        // reach one target.
        if (t == AccountWorkbenchIconGlyphsCopyPresenter.Create
            || t == AccountWorkbenchRouteCopyPresenter.DefaultCreateAccount)
            return AccountShortcutTarget.AccountCreate;
        // The previous-account glyph and the next-account route default share the relative-switch
        // target with the long aliases.
        if (t == AccountWorkbenchIconGlyphsCopyPresenter.PrevAccount
            || t == AccountWorkbenchRouteCopyPresenter.DefaultNextAccount)
            return AccountShortcutTarget.AccountRelativeSwitch;
        if (t == AccountWorkbenchIconGlyphsCopyPresenter.Switch
            || t == AccountWorkbenchRouteCopyPresenter.DefaultSwitchAccount)
            return AccountShortcutTarget.AccountSwitch;
        if (t == AccountWorkbenchIconGlyphsCopyPresenter.Sync
            || t == AccountWorkbenchRouteCopyPresenter.DefaultSyncAccount)
            return AccountShortcutTarget.AccountSync;
        // Thirteen trade, dividend, split, money-share, deposit and withdraw labels collapse into
        // one trade-operation target; only BuildShortcutMidStatus tells them apart.
        if (t == AccountWorkbenchDefinitionCopyPresenter.ActionSubscribe
            || t == AccountWorkbenchDefinitionCopyPresenter.ActionPurchase
            || t == AccountWorkbenchDefinitionCopyPresenter.ActionRedeem
            || t == AccountWorkbenchDefinitionCopyPresenter.ActionConvert
            || t == AccountWorkbenchDefinitionCopyPresenter.ActionSip
            || t == AccountWorkbenchDefinitionCopyPresenter.ActionDividend
            || t == AccountWorkbenchRouteCopyPresenter.AliasCashDividend
            || t == AccountWorkbenchRouteCopyPresenter.AliasReinvestDividend
            || t == AccountWorkbenchDefinitionCopyPresenter.ActionSplit
            || t == AccountWorkbenchDefinitionCopyPresenter.ActionMoneyShare
            || t == AccountWorkbenchRouteCopyPresenter.AliasUpdateMoneyShare
            || t == AccountWorkbenchDefinitionCopyPresenter.ActionDeposit
            || t == AccountWorkbenchDefinitionCopyPresenter.ActionWithdraw)
            return AccountShortcutTarget.AccountTradeOperation;
        // The help glyph and the online-help default both lead to the help target.
        if (t == AccountWorkbenchIconGlyphsCopyPresenter.Help
            || t == AccountWorkbenchRouteCopyPresenter.DefaultOnlineHelp)
            return AccountShortcutTarget.AccountHelp;
        // The favourite and money-favourite lists have targets here but no status branch in
        // BuildShortcutMidStatus, so their status is the prefixed fallback.
        if (t == AccountWorkbenchRouteCopyPresenter.DefaultFavoriteFunds)
            return AccountShortcutTarget.FavoriteFunds;
        if (t == AccountWorkbenchRouteCopyPresenter.DefaultMoneyFavoriteFunds)
            return AccountShortcutTarget.MoneyFavoriteFunds;
        if (t == AccountWorkbenchRouteCopyPresenter.DefaultAccountReport)
            return AccountShortcutTarget.AccountReport;
        // For example, a blank label normalized to UnknownPage ends here unless that text equals
        // one of the labels above.
        return AccountShortcutTarget.Placeholder;
    }

    /// <summary>
    /// 快捷入口已接线（非占位页）时的中栏底部说明，例如：
    /// <c>账户快捷入口：已打开账户概况</c>
    /// </summary>
    public static string BuildShortcutMidStatus(string? targetTab)
    {
        // Uses the same normalization as ResolveTarget, so both methods judge the same trimmed
        // text.
        var t = NormalizeTargetTab(targetTab);
        if (t == AccountShortcutCopyPresenter.AliasPrevAccountLong)
            return AccountShortcutCopyPresenter.StatusPrevAccount;
        if (t == AccountShortcutCopyPresenter.AliasNextAccountLong)
            return AccountShortcutCopyPresenter.StatusNextAccount;
        // Unlike in ResolveTarget, page-kind labels get separate statuses here; the page-kind
        // holdings title and the holdings section both give StatusHoldings.
        if (t == AccountWorkbenchPageKindCopyPresenter.AssetsTitleHoldings)
            return AccountShortcutCopyPresenter.StatusHoldings;
        if (t == AccountWorkbenchPageKindCopyPresenter.TabTradeFlow)
            return AccountShortcutCopyPresenter.StatusTradeFlow;
        if (t == AccountWorkbenchPageKindCopyPresenter.TabCashFlow)
            return AccountShortcutCopyPresenter.StatusCashFlow;
        if (t == AccountWorkbenchPageKindCopyPresenter.TabHistoryHoldings)
            return AccountShortcutCopyPresenter.StatusHistory;
        if (t == AccountWorkbenchPageKindCopyPresenter.ReportTitleValuation)
            return AccountShortcutCopyPresenter.StatusValuation;
        if (t == AccountWorkbenchPageKindCopyPresenter.TabPeriodFull)
            return AccountShortcutCopyPresenter.StatusPeriod;
        if (t == AccountWorkbenchPageKindCopyPresenter.TabCurveFull)
            return AccountShortcutCopyPresenter.StatusCurve;
        if (t == AccountWorkbenchPageKindCopyPresenter.TabDiagnosisFull)
            return AccountShortcutCopyPresenter.StatusDiagnosis;
        if (t == AccountWorkbenchSectionCopyPresenter.SectionOverview
            || t == AccountWorkbenchSectionCopyPresenter.AliasAccountOverview)
            return AccountShortcutCopyPresenter.StatusOverview;
        if (t == AccountWorkbenchSectionCopyPresenter.SectionManage
            || t == AccountWorkbenchSectionCopyPresenter.AliasAccountManage
            || t == AccountWorkbenchSectionCopyPresenter.AliasAccountCenter)
            return AccountShortcutCopyPresenter.StatusManage;
        if (t == AccountWorkbenchSectionCopyPresenter.SectionHoldings)
            return AccountShortcutCopyPresenter.StatusHoldings;
        // The trade and cash sections map to the same trade-flow and cash-flow statuses used for
        // the page-kind tabs.
        if (t == AccountWorkbenchSectionCopyPresenter.SectionTrade)
            return AccountShortcutCopyPresenter.StatusTradeFlow;
        if (t == AccountWorkbenchSectionCopyPresenter.SectionCash)
            return AccountShortcutCopyPresenter.StatusCashFlow;
        if (t == AccountWorkbenchSectionCopyPresenter.SectionValuation)
            return AccountShortcutCopyPresenter.StatusValuation;
        if (t == AccountWorkbenchSectionCopyPresenter.SectionPeriod)
            return AccountShortcutCopyPresenter.StatusPeriod;
        if (t == AccountWorkbenchSectionCopyPresenter.SectionCurve)
            return AccountShortcutCopyPresenter.StatusCurve;
        if (t == AccountWorkbenchSectionCopyPresenter.SectionDiagnosis)
            return AccountShortcutCopyPresenter.StatusDiagnosis;
        // The assets-page alias gets its own status, although ResolveTarget groups it with the
        // other assets labels.
        if (t == AccountWorkbenchSectionCopyPresenter.AliasAssetsPage) return AccountShortcutCopyPresenter.StatusAssetsPage;
        if (t == AccountWorkbenchIconGlyphsCopyPresenter.Create
            || t == AccountWorkbenchRouteCopyPresenter.DefaultCreateAccount)
            return AccountShortcutCopyPresenter.StatusCreate;
        // The previous-account glyph and the next-account default keep their direction here,
        // matching the long aliases at the top.
        if (t == AccountWorkbenchIconGlyphsCopyPresenter.PrevAccount) return AccountShortcutCopyPresenter.StatusPrevAccount;
        if (t == AccountWorkbenchRouteCopyPresenter.DefaultNextAccount) return AccountShortcutCopyPresenter.StatusNextAccount;
        if (t == AccountWorkbenchIconGlyphsCopyPresenter.Switch
            || t == AccountWorkbenchRouteCopyPresenter.DefaultSwitchAccount)
            return AccountShortcutCopyPresenter.StatusSwitch;
        if (t == AccountWorkbenchIconGlyphsCopyPresenter.Sync
            || t == AccountWorkbenchRouteCopyPresenter.DefaultSyncAccount)
            return AccountShortcutCopyPresenter.StatusSync;
        if (t == AccountWorkbenchDefinitionCopyPresenter.ActionSubscribe)
            return AccountShortcutCopyPresenter.StatusSubscribe;
        if (t == AccountWorkbenchDefinitionCopyPresenter.ActionPurchase)
            return AccountShortcutCopyPresenter.StatusPurchase;
        if (t == AccountWorkbenchDefinitionCopyPresenter.ActionRedeem)
            return AccountShortcutCopyPresenter.StatusRedeem;
        if (t == AccountWorkbenchDefinitionCopyPresenter.ActionConvert)
            return AccountShortcutCopyPresenter.StatusConvert;
        if (t == AccountWorkbenchDefinitionCopyPresenter.ActionSip)
            return AccountShortcutCopyPresenter.StatusSip;
        // The dividend action, the cash-dividend alias and the reinvest alias each get a distinct
        // status, although they share one target.
        if (t == AccountWorkbenchDefinitionCopyPresenter.ActionDividend)
            return AccountShortcutCopyPresenter.StatusDividend;
        if (t == AccountWorkbenchRouteCopyPresenter.AliasCashDividend)
            return AccountShortcutCopyPresenter.StatusCashDividend;
        if (t == AccountWorkbenchRouteCopyPresenter.AliasReinvestDividend)
            return AccountShortcutCopyPresenter.StatusReinvest;
        if (t == AccountWorkbenchDefinitionCopyPresenter.ActionSplit)
            return AccountShortcutCopyPresenter.StatusSplit;
        // The money-share action and its update alias share one status.
        if (t == AccountWorkbenchDefinitionCopyPresenter.ActionMoneyShare
            || t == AccountWorkbenchRouteCopyPresenter.AliasUpdateMoneyShare)
            return AccountShortcutCopyPresenter.StatusMoneyShare;
        if (t == AccountWorkbenchDefinitionCopyPresenter.ActionDeposit)
            return AccountShortcutCopyPresenter.StatusDeposit;
        if (t == AccountWorkbenchDefinitionCopyPresenter.ActionWithdraw)
            return AccountShortcutCopyPresenter.StatusWithdraw;
        if (t == AccountWorkbenchIconGlyphsCopyPresenter.Help
            || t == AccountWorkbenchRouteCopyPresenter.DefaultOnlineHelp)
            return AccountShortcutCopyPresenter.StatusHelp;
        if (t == AccountWorkbenchRouteCopyPresenter.DefaultAccountReport)
            return AccountShortcutCopyPresenter.StatusAccountReport;
        // Fallback: with the default prefix, a label "  Foo " gives "账户快捷入口：Foo", and a null label
        // gives the prefix followed by UnknownPage.
        return AccountShortcutCopyPresenter.MidPrefix + t;
    }

    /// <summary>
    /// Built for any label, wired or not; with the default suffix, "X" gives "X 页面后续接入。".
    /// </summary>
    public static string BuildPlaceholderOverlayText(string? targetTab) =>
        NormalizeTargetTab(targetTab) + AccountShortcutCopyPresenter.PlaceholderSuffix;

    /// <summary>
    /// Null, empty or whitespace-only labels become UnknownPage; other labels lose only leading and
    /// trailing whitespace and keep their case.
    /// </summary>
    private static string NormalizeTargetTab(string? targetTab) =>
        string.IsNullOrWhiteSpace(targetTab) ? AccountShortcutCopyPresenter.UnknownPage : targetTab.Trim();
}
