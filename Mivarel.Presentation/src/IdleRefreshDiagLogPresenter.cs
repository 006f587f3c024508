using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// Builds diagnostic log strings for idle refresh ticks.
/// </summary>
public static class IdleRefreshDiagLogPresenter
{
    /// <summary>
    /// Builds a log string when idle refresh is skipped.
    /// </summary>
    /// <param name="key">The idle refresh source key (for example <c>"display"</c>).</param>
    public static string BuildSkipLog(string key)
        => string.Create(CultureInfo.InvariantCulture, $"key={key}");

    /// <summary>
    /// Builds a log string after idle refresh runs.
    /// </summary>
    /// <param name="key">The idle refresh source key (for example <c>"display"</c>).</param>
    public static string BuildRunLog(string key)
        => string.Create(CultureInfo.InvariantCulture, $"key={key}");

    /// <summary>
    /// Builds a log string when idle refresh fails (for example, an exception is thrown).
    /// </summary>
    /// <param name="key">The idle refresh source key (for example <c>"display"</c>).</param>
    /// <param name="exceptionType">The CLR exception type name.</param>
    /// <param name="message">The exception message text.</param>
    public static string BuildFailLog(string key, string exceptionType, string message)
        => string.Create(CultureInfo.InvariantCulture, $"key={key} {exceptionType}: {message}");
}
