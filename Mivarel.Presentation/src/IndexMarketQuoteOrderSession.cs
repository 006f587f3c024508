/*
 * Decides whether bound quote rows may be re-sorted: while the table is visible the order is
 * frozen unless a one-shot reason was registered through AllowExplicitReorder. With no rows bound,
 * or while hidden, reordering is always allowed and any pending reason is discarded.
 */
namespace Mivarel.Presentation;

public readonly record struct IndexMarketQuoteOrderDecision(bool AllowReorder, bool OrderFrozen, string Reason);

/// <summary>
/// Overview quote rows keep a stable vertical order while visible. Code changes in bound items
/// must not re-sort the table while the user is reading.
/// </summary>
public sealed class IndexMarketQuoteOrderSession
{
    private string? _explicitReorderReason;

    public bool IsVisible { get; private set; }

    public void Begin()
    {
        // Calling Begin again while already visible keeps a pending reason; only a
        // hidden-to-visible transition clears it.
        if(!IsVisible)
        {
            _explicitReorderReason = null;
        }

        IsVisible = true;
    }

    public void End()
    {
        IsVisible = false;
        _explicitReorderReason = null;
    }

    /// <summary>
    /// A later call overwrites an earlier reason; End, Begin from hidden, and any allowing Resolve
    /// clear it.
    /// </summary>
    public void AllowExplicitReorder(string reason) => _explicitReorderReason = reason;

    public IndexMarketQuoteOrderDecision Resolve(bool hasBoundRows, bool orderChanged)
    {
        if(!hasBoundRows)
        {
            _explicitReorderReason = null;
            return new IndexMarketQuoteOrderDecision(AllowReorder: true, OrderFrozen: false, Reason: "cold-start");
        }

        if(!IsVisible)
        {
            _explicitReorderReason = null;
            return new IndexMarketQuoteOrderDecision(AllowReorder: true, OrderFrozen: false, Reason: "hidden");
        }

        if(_explicitReorderReason is not null)
        {
            var reason = _explicitReorderReason;
            // Consumed here, so the next Resolve freezes the order again.
            _explicitReorderReason = null;
            return new IndexMarketQuoteOrderDecision(AllowReorder: true, OrderFrozen: false, Reason: reason);
        }

        return new IndexMarketQuoteOrderDecision(
            AllowReorder: false,
            OrderFrozen: true,
            Reason: "visible-frozen");
    }
}
