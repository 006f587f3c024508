/*
 * Formats the failed-period-refresh log line under invariant culture, e.g. "periods refresh fail:
 * timeout".
 */
namespace Mivarel.Presentation;

/// <summary>
/// 季报期次刷新等诊断文案。
/// </summary>
public static class SeasonReportDiagLogPresenter
{
    public static string BuildPeriodsRefreshFailLog(string message)
        => string.Create(System.Globalization.CultureInfo.InvariantCulture, $"periods refresh fail: {message}");
}
