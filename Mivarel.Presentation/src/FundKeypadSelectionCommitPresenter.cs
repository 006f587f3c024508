/*
 * Turns keypad input state into the confirm and open action enums used by the spotlight and pick
 * flows, without touching any UI.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>Keypad selection decisions shared by spotlight and pick ViewModels.</summary>
public static class FundKeypadSelectionCommitPresenter
{
    public static FundKeypadConfirmAction DecideConfirm(
        bool tabCommandResolved,
        int selectedIndex,
        int itemCount)
    {
        // Precedence is a resolved tab command, then an in-range selection, then the first item.
        // For example, selectedIndex -1 or 5 with itemCount 3 both fall to FirstItem, and
        // itemCount 0 gives None.
        if (tabCommandResolved)
            return FundKeypadConfirmAction.TabCommand;
        if (selectedIndex >= 0 && selectedIndex < itemCount)
            return FundKeypadConfirmAction.SelectedIndex;
        if (itemCount > 0)
            return FundKeypadConfirmAction.FirstItem;
        return FundKeypadConfirmAction.None;
    }

    public static FundKeypadOpenSelectionAction DecideOpen(
        string id,
        string query,
        FundKeypadKind kind)
    {
        // A blank id with a query such as cn means a typed tab command rather than a picked row.
        // Otherwise Fund and any unlisted kind open fund detail.
        if (string.IsNullOrWhiteSpace(id) && FundKeypadTabCommand.TryResolve(query, out _))
            return FundKeypadOpenSelectionAction.TabCommandBrowse;

        return kind switch
        {
            FundKeypadKind.Company => FundKeypadOpenSelectionAction.CompanyDetail,
            FundKeypadKind.Manager => FundKeypadOpenSelectionAction.ManagerDetail,
            FundKeypadKind.Index => FundKeypadOpenSelectionAction.IndexSurface,
            FundKeypadKind.Listed => FundKeypadOpenSelectionAction.ListedSurface,
            _ => FundKeypadOpenSelectionAction.FundDetail,
        };
    }

    public static bool PreferBrowseStatus(string preferredCode)
        => string.IsNullOrWhiteSpace(preferredCode);
}
