/*
 * The heartbeat runs only when the user preference is on and the environment value is not exactly
 * "0". An unset variable, or any other text such as "false", leaves the decision to the
 * preference.
 */
namespace Mivarel.Presentation;

/// <summary>Kill switch za presence heartbeat: <c>MIVAREL88_PRESENCE_HEARTBEAT=0</c>.</summary>
public static class PresenceHeartbeatGatePresenter
{
    public const string EnvName = "MIVAREL88_PRESENCE_HEARTBEAT";

    public static bool IsEnabled(string? envValue, bool userPrefEnabled) =>
        !string.Equals(envValue, "0", System.StringComparison.Ordinal) && userPrefEnabled;

    /// <summary>
    /// Reads the variable on each call, so a change takes effect on the next check.
    /// </summary>
    public static bool IsEnabledFromEnvironment(bool userPrefEnabled = true) =>
        IsEnabled(System.Environment.GetEnvironmentVariable(EnvName), userPrefEnabled);
}
