/*
 * Immutable record pairing an account id with its server version and a fingerprint.
 */
namespace Mivarel.Application.Accounts;

public sealed record AccountCloudVersionEntry(
    uint AccountId,
    uint ServerVersion,
    string Fingerprint);
