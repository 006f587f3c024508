/*
 * Answers, per assets page kind, which controls apply: the ops toolbar and trade filters show only
 * on TradeFlow, while Holdings and HistoryHoldings count as holdings ops pages.
 */
namespace Mivarel.Presentation;

public static class AccountAssetsFlowOpsToolbarPresenter
{
    public static bool ShowOpsToolbar(AccountAssetsPageKind pageKind) =>
        pageKind == AccountAssetsPageKind.TradeFlow;

    public static bool ShowTradeFilters(AccountAssetsPageKind pageKind) =>
        pageKind == AccountAssetsPageKind.TradeFlow;

    public static bool IsHoldingsOpsPage(AccountAssetsPageKind pageKind) =>
        pageKind is AccountAssetsPageKind.Holdings or AccountAssetsPageKind.HistoryHoldings;
}
