/*
 * Builds fixed-prefix diagnostic log lines for soft failures in the chrome. Each line is
 * interpolated under the invariant culture and never goes through UiMessages, so the prefixes stay
 * the same in every locale.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>Chrome 软失败固定前缀诊断（无用户文案）。</summary>
public static class ChromeSurfacesSoftFailDiagLogPresenter
{
    public static string BuildIndexRelatedFundsBootstrapFailLog(string message) =>
        string.Create(CultureInfo.InvariantCulture, $"bootstrap fail: {message}");

    /// <summary>
    /// Joins the exception type name and its message with a colon, e.g. "TimeoutException: slow".
    /// </summary>
    public static string BuildUidDetailFailLog(string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"{exceptionType}: {message}");

    public static string BuildIndexQuoteCacheApplySoftFailLog(string message) =>
        string.Create(CultureInfo.InvariantCulture, $"apply soft-fail {message}");
}
