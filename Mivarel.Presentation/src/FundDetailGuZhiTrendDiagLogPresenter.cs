/*
 * Builds diagnostic log lines as key=value text under the invariant culture, so numbers print the
 * same whatever the user's locale.
 */
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Mivarel.Presentation;

public static class FundDetailGuZhiTrendDiagLogPresenter
{
    public static string BuildWindowRetryResultLog(string fundCode, int points, string chart)
        => string.Create(CultureInfo.InvariantCulture,
            $"window-retry-result fund={fundCode} points={points} chart={chart}");

    /// <summary>
    /// Records an empty default window and its retry, e.g. 1 and 5 give "window=1 -&gt; retry
    /// window=5".
    /// </summary>
    public static string BuildWindowEmptyRetryLog(string fundCode, int defaultDays, int fallbackDays)
        => string.Create(CultureInfo.InvariantCulture,
            $"window-empty fund={fundCode} window={defaultDays} -> retry window={fallbackDays}");
}
