/*
 * Holds fixed token strings for the settings dialog's diagnostic lines and builds its failure line
 * from an exception type and message.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// <see cref="TimerBuyCmpSettingsDiag"/> 行文案。
/// </summary>
public static class TimerBuyCmpSettingsDiagLogPresenter
{
    public const string SettingsRequestedLog = "SettingsRequested";
    public const string ReentryIgnoredLog = "reentry-ignored";
    public const string OpenBeginLog = "open-begin";
    public const string WatchdogResetFlagLog = "watchdog-reset-flag";
    public const string OpenClosedStartCompareLog = "open-closed start-compare";
    public const string OpenClosedLog = "open-closed";

    /// <summary>
    /// For example, ("IOException", "denied") becomes "IOException: denied".
    /// </summary>
    public static string BuildFailLog(string exceptionType, string message) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"{exceptionType}: {message}");
}
