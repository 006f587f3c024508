/*
 * Supplies the parts of account write requests: a request id built from a UTC millisecond
 * timestamp plus a dashless GUID, and a preferences payload of string values.
 */
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

public static class AccountWriteRequestHelper
{
    public static string CreateRequestId() => $"REQ-{DateTime.UtcNow:yyyyMMddHHmmssfff}-{Guid.NewGuid():N}";

    public static IReadOnlyDictionary<string, string> BuildPreferencesPayload(AccountPreferences preferences)
    {
        // Booleans become 1 or 0 and null strings become empty, so every key is present with a
        // non-null value.
        return new Dictionary<string, string>(StringComparer.Ordinal)
        {
            ["remember_username"] = preferences.RememberUsername ? "1" : "0",
            ["auto_login"] = preferences.AutoLogin ? "1" : "0",
            ["username"] = preferences.Username ?? string.Empty,
            ["app_node_base_url"] = preferences.AppNodeBaseUrlOverride ?? string.Empty,
            ["version"] = preferences.VersionOverride ?? string.Empty
        };
    }
}
