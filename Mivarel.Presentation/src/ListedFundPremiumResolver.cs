/*
 * Two-stage NAV lookup for listed funds, keyed by fund code. One call asks for the NAV on an exact
 * trade date and the other for each fund's latest NAV point. Both forward directly to
 * NavStoreReadService.
 */
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>场内基金截面二段式净值解析（exact / latest）。</summary>
public sealed class ListedFundPremiumResolver
{
    private readonly NavStoreReadService _navStoreReadService;

    public ListedFundPremiumResolver(NavStoreReadService navStoreReadService)
    {
        // A null service fails here at construction rather than at the first lookup.
        _navStoreReadService = navStoreReadService ?? throw new ArgumentNullException(nameof(navStoreReadService));
    }

    public Task<IReadOnlyDictionary<string, ListedFundNavPoint>> ResolveExactUnitNavAsync(
        IReadOnlyList<string> fundCodes,
        int tradeDateYyyymmdd,
        CancellationToken cancellationToken)
    {
        // Codes, date and token are forwarded unchanged, and the service's own task is returned
        // without awaiting it.
        return _navStoreReadService.ResolveExactUnitNavForTradeDateAsync(fundCodes, tradeDateYyyymmdd, cancellationToken);
    }

    public Task<IReadOnlyDictionary<string, ListedFundNavPoint>> ResolveLatestUnitNavPointAsync(
        IReadOnlyList<string> fundCodes,
        CancellationToken cancellationToken)
    {
        return _navStoreReadService.ResolveLatestUnitNavPointAsync(fundCodes, cancellationToken);
    }
}
