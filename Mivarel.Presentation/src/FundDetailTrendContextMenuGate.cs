/*
 * Decides how a context request on the chart is handled. A pending suppression always wins.
 * Requests not started by a pointer always show the menu, and pointer requests show it only when a
 * stat area exists; otherwise the user is prompted to select one.
 */
namespace Mivarel.Presentation;

public static class FundDetailTrendContextMenuGate
{
    public static FundDetailTrendContextOutcome Decide(
        bool suppressNextRightTap,
        bool hasStatArea,
        bool pointerInitiated)
    {
        if (suppressNextRightTap)
        {
            return FundDetailTrendContextOutcome.Suppress;
        }

        if (!pointerInitiated)
        {
            return FundDetailTrendContextOutcome.ShowMenu;
        }

        if (!hasStatArea)
        {
            return FundDetailTrendContextOutcome.PromptSelection;
        }

        return FundDetailTrendContextOutcome.ShowMenu;
    }
}
