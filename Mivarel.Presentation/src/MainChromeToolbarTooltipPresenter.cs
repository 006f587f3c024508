/*
 * Maps a toolbar button label to its tooltip by comparing the trimmed label with each label
 * property of MainChromeToolbarTooltipCopyPresenter in turn and returning the paired tooltip. The
 * first match wins, so if two label properties ever resolve to the same text, the earlier check
 * decides. An unrecognized label comes back as its own trimmed text, and a null label comes back
 * as an empty string.
 */
namespace Mivarel.Presentation;

public static class MainChromeToolbarTooltipPresenter
{
    public static string ResolveTooltip(string label)
    {
        // Trimming first lets " 净值 " match LabelNav. The comparisons are ordinal and
        // case-sensitive.
        var text = (label ?? string.Empty).Trim();
        // Each comparison reads the label property again, so a label with no match costs up to 18
        // label lookups before the fallback.
        if (text == MainChromeToolbarTooltipCopyPresenter.LabelNav)
            return MainChromeToolbarTooltipCopyPresenter.NavTooltip;
        if (text == MainChromeToolbarTooltipCopyPresenter.LabelListed)
            return MainChromeToolbarTooltipCopyPresenter.ListedTooltip;
        if (text == MainChromeToolbarTooltipCopyPresenter.LabelIndex)
            return MainChromeToolbarTooltipCopyPresenter.IndexTooltip;
        if (text == MainChromeToolbarTooltipCopyPresenter.LabelAccount)
            return MainChromeToolbarTooltipCopyPresenter.AccountTooltip;
        if (text == MainChromeToolbarTooltipCopyPresenter.LabelValuation)
            return MainChromeToolbarTooltipCopyPresenter.ValuationTooltip;
        if (text == MainChromeToolbarTooltipCopyPresenter.LabelQuarterly)
            return MainChromeToolbarTooltipCopyPresenter.QuarterlyTooltip;
        if (text == MainChromeToolbarTooltipCopyPresenter.LabelRating)
            return MainChromeToolbarTooltipCopyPresenter.RatingTooltip;
        if (text == MainChromeToolbarTooltipCopyPresenter.LabelManager)
            return MainChromeToolbarTooltipCopyPresenter.ManagerTooltip;
        if (text == MainChromeToolbarTooltipCopyPresenter.LabelCompany)
            return MainChromeToolbarTooltipCopyPresenter.CompanyTooltip;
        if (text == MainChromeToolbarTooltipCopyPresenter.LabelSmartPick)
            return MainChromeToolbarTooltipCopyPresenter.SmartPickTooltip;
        if (text == MainChromeToolbarTooltipCopyPresenter.LabelPortfolio)
            return MainChromeToolbarTooltipCopyPresenter.PortfolioTooltip;
        if (text == MainChromeToolbarTooltipCopyPresenter.LabelSip)
            return MainChromeToolbarTooltipCopyPresenter.SipCalcTooltip;
        if (text == MainChromeToolbarTooltipCopyPresenter.LabelCompare)
            return MainChromeToolbarTooltipCopyPresenter.CompareTooltip;
        if (text == MainChromeToolbarTooltipCopyPresenter.LabelResearch)
            return MainChromeToolbarTooltipCopyPresenter.ResearchTooltip;
        if (text == MainChromeToolbarTooltipCopyPresenter.LabelAnnouncement)
            return MainChromeToolbarTooltipCopyPresenter.AnnouncementTooltip;
        // Both 重仓 and 重仓股 map to the private-holdings tooltip.
        if (text == MainChromeToolbarTooltipCopyPresenter.LabelHoldings ||
            text == MainChromeToolbarTooltipCopyPresenter.LabelHoldingsStock)
            return MainChromeToolbarTooltipCopyPresenter.PrivateHoldingsTooltip;
        if (text == MainChromeToolbarTooltipCopyPresenter.LabelSettings)
            return MainChromeToolbarTooltipCopyPresenter.SettingsTooltip;

        // A button with no mapping shows its own text as its tooltip, never null.
        return text;
    }
}
