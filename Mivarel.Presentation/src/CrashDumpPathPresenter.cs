/*
 * Pure helpers for crash output: whether dumps are enabled, which stages write one, the crash
 * folder under a log root, and file names for the dump and report.
 */
using System;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static partial class CrashDumpPathPresenter
{
    /// <summary>
    /// Only the exact string "0" disables the feature; null, empty and any other text leave it
    /// enabled.
    /// </summary>
    public static bool IsEnabled(string environmentValue)
    {
        return !string.Equals(environmentValue, "0", StringComparison.Ordinal);
    }

    /// <summary>
    /// Only these two exact, case-sensitive stage names write output; blank or other names return
    /// false.
    /// </summary>
    public static bool ShouldWriteForStage(string stage)
    {
        if (string.IsNullOrWhiteSpace(stage))
        {
            return false;
        }

        return string.Equals(stage, "AppDomainUnhandledException", StringComparison.Ordinal)
            || string.Equals(stage, "XamlUnhandledException", StringComparison.Ordinal);
    }

    public static string BuildCrashDirectory(string logRoot)
    {
        // Throws on a null or whitespace root, and trims surrounding spaces before appending the
        // folder name.
        ArgumentException.ThrowIfNullOrWhiteSpace(logRoot);
        return System.IO.Path.Combine(logRoot.Trim(), "crashes");
    }

    /// <summary>
    /// The time is converted to UTC to second precision. Dump and report names share the same stem
    /// and differ only by extension, so two crashes at the same second and stage get the same name.
    /// </summary>
    public static string BuildDumpFileName(DateTimeOffset utc, string stage)
    {
        return $"crash_{utc.ToUniversalTime():yyyyMMdd_HHmmss}_{SanitizeStageToken(stage)}.dmp";
    }

    public static string BuildReportFileName(DateTimeOffset utc, string stage)
    {
        return $"crash_{utc.ToUniversalTime():yyyyMMdd_HHmmss}_{SanitizeStageToken(stage)}.txt";
    }
}
