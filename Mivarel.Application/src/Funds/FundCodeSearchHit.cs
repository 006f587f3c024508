/*
 * Immutable record pairing a fund code with its name for one search match.
 */
namespace Mivarel.Application.Funds;

public sealed record FundCodeSearchHit(string FundCode, string FundName);
