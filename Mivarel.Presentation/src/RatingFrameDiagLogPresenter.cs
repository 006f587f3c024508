/*
 * Formats the rating-frame sync diagnostic line as key=value pairs; invariant culture keeps rows
 * and syncMs free of locale digit grouping.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>同花顺评级帧诊断日志文案。</summary>
public static class RatingFrameDiagLogPresenter
{
    public static string BuildSyncLog(string source, string universe, int rows, long syncMs)
        => string.Create(CultureInfo.InvariantCulture,
            $"source={source} universe={universe} rows={rows} syncMs={syncMs}");
}
