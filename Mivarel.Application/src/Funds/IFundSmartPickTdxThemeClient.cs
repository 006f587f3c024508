/*
 * Fetches a FundSmartPickTdxThemeSnapshot; the result is nullable, so callers must handle null.
 */
using Mivarel.Application.AppNode;

namespace Mivarel.Application.Funds;

public interface IFundSmartPickTdxThemeClient
{
    Task<FundSmartPickTdxThemeSnapshot?> FetchAsync(CancellationToken cancellationToken);
}
