/*
 * Immutable record of an account's id, name and optional details; omitted strings default to
 * empty, and the nullable preferences to null.
 */
namespace Mivarel.Application.Accounts;

public sealed record LegacyAccountDetailsUpdate(
    int AccountId,
    string Name,
    string RealName = "",
    string Phone = "",
    string Email = "",
    string HomeAddress = "",
    string PostalCode = "",
    ClientRiskTolerance? RiskTolerance = null,
    bool? NeedInstantLiquidity = null);
