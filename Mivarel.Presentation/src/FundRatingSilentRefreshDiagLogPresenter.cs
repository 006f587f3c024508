/*
 * Builds one-line diagnostic log messages for a silent refresh that kept its old data after an
 * exception. Each message names the fund, the holdings year where one applies, and the exception
 * type and message. string.Create with the invariant culture keeps the year's formatting
 * independent of the current culture.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>评级静默刷新 F5K2 诊断日志文案。</summary>
public static class FundRatingSilentRefreshDiagLogPresenter
{
    public static string BuildDetailKeepOldLog(string fundCode, string exceptionType, string message)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"silent-refresh keep-old fund={fundCode} {exceptionType}: {message}");

    public static string BuildHoldingsKeepOldLog(string fundCode, int calYear, string exceptionType, string message)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"silent-refresh keep-old fund={fundCode} year={calYear} {exceptionType}: {message}");
}
