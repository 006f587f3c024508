/*
 * Builds invariant-culture log lines for a silent profile refresh that failed and kept the old
 * data. The rail variant differs only by its "rail" prefix, and a null fund code appears as empty
 * text after "fund=".
 */
using System.Globalization;

namespace Mivarel.Presentation;

public static class FundCompanyProfileDiagLogPresenter
{
    public static string BuildSilentRefreshKeepOldLog(
        string? fundCode, string exceptionType, string message)
        => string.Create(CultureInfo.InvariantCulture,
            $"silent-refresh keep-old fund={fundCode} {exceptionType}: {message}");

    public static string BuildRailSilentRefreshKeepOldLog(
        string? fundCode, string exceptionType, string message)
        => string.Create(CultureInfo.InvariantCulture,
            $"rail silent-refresh keep-old fund={fundCode} {exceptionType}: {message}");
}
