/*
 * Chooses how the quote list changes when a filter yields no rows or an in-place update misses. A
 * frozen row order suppresses the structural change, except that an empty filter with nothing
 * painted yet always clears fully.
 */
namespace Mivarel.Presentation;

/// <summary>行情列表变更闭门。</summary>
public static class IndexMarketQuoteBoardMutateGatePresenter
{
    public static IndexMarketQuoteBoardMutateKind DecideEmptyFilter(
        IndexMarketQuoteOrderDecision decision,
        bool hasPaintedContent)
    {
        if (!hasPaintedContent)
            return IndexMarketQuoteBoardMutateKind.FullClear;

        if (decision.OrderFrozen)
            return IndexMarketQuoteBoardMutateKind.StructureSuppressed;

        return IndexMarketQuoteBoardMutateKind.FullClear;
    }

    public static IndexMarketQuoteBoardMutateKind DecideAfterInPlaceMiss(
        IndexMarketQuoteOrderDecision decision)
    {
        if (decision.OrderFrozen)
            return IndexMarketQuoteBoardMutateKind.StructureSuppressed;

        return IndexMarketQuoteBoardMutateKind.FullClear;
    }
}
