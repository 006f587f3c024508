/*
 * Composes plain diagnostic lines for home snapshot preview failures. Each line is a fixed event
 * tag followed by the exception type name and the message, built with string.Create and
 * InvariantCulture so the output does not vary with the current culture.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// Provides pure log line composition for HOME snapshot preview timeout/fail diagnostics.
/// </summary>
public static class HomeSnapshotLogPresenter
{
    public static string BuildSnapshotPreviewRefreshFailLog(string exceptionType, string message)
        => string.Create(CultureInfo.InvariantCulture, $"snapshot-preview-refresh-fail {exceptionType}: {message}");

    public static string BuildSnapshotPreviewLocalFallbackFailLog(string exceptionType, string message)
        => string.Create(CultureInfo.InvariantCulture, $"snapshot-preview-local-fallback-fail {exceptionType}: {message}");

    public static string BuildLocalPreviewFailLog(string exceptionType, string message)
        => string.Create(CultureInfo.InvariantCulture, $"local-preview-fail {exceptionType}: {message}");
}
