/*
 * Holds a row limit and optional InvestType filter; Default uses 90 and null.
 */
namespace Mivarel.Application.NavStore;

public sealed record NavStoreQueryOptions(
    int Limit,
    string? InvestType)
{
    public static NavStoreQueryOptions Default { get; } = new(Limit: 90, InvestType: null);
}
