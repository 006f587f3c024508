/*
 * Formats one company-frame sync log line as space-separated key=value pairs.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>公司框架同步日志格式化口径。</summary>
public static class CompanyFrameDiagLogPresenter
{
    /// <summary>
    /// Invariant culture keeps the output the same on any machine, for example "source=a segment=b
    /// rows=1200 syncMs=35".
    /// </summary>
    public static string BuildSyncLog(string source, string segment, int rows, long syncMs)
        => string.Create(CultureInfo.InvariantCulture, $"source={source} segment={segment} rows={rows} syncMs={syncMs}");
}
