/*
 * Immutable sector entry holding a name, a code and a percentage that may be null.
 */
namespace Mivarel.Application.Funds;

public sealed record FundCompareSectorItem(string Name, string Code, double? Pct);
