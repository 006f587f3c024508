/*
 * Names the four account asset page kinds a caller can select.
 */
namespace Mivarel.Presentation;

public enum AccountAssetsPageKind
{
    Holdings,
    TradeFlow,
    CashFlow,
    HistoryHoldings
}
