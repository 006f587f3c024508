/*
 * Builds refresh diagnostic log lines with the invariant culture, so the logged values do not vary
 * with the user's locale.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>刷新诊断日志。</summary>
public static class AccountRefreshDiagLogPresenter
{
    /// <summary>
    /// Produces text such as "mode=x loggedIn=1".
    /// </summary>
    public static string BuildReadonlyTokenModeLog(string mode, int loggedIn) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"mode={mode} loggedIn={loggedIn}");

    public static string BuildHealthPrefGetFallbackLog(string exceptionType) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"get fallback: {exceptionType}");
}
