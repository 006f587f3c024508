/*
 * Builds the diagnostic log lines written when a silent profile refresh fails and the old data is
 * kept, for example "silent-refresh keep-old fund=000001 TimeoutException: ...". The two builders
 * differ only in the "other-info" prefix.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>经理画像诊断日志文案。</summary>
public static class FundManagerProfileDiagLogPresenter
{
    public static string BuildSilentRefreshKeepOldLog(string fundCode, string exceptionType, string message)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"silent-refresh keep-old fund={fundCode} {exceptionType}: {message}");

    public static string BuildOtherInfoSilentRefreshKeepOldLog(string fundCode, string exceptionType, string message)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"other-info silent-refresh keep-old fund={fundCode} {exceptionType}: {message}");
}
