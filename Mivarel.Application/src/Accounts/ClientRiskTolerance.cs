/*
 * Client risk tolerance levels, where zero means no level was specified.
 */
namespace Mivarel.Application.Accounts;

public enum ClientRiskTolerance
{
    Unspecified = 0,
    Conservative = 1,
    Balanced = 2,
    Aggressive = 3,
}
