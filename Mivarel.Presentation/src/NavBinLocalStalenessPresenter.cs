/*
 * Decides whether board data lags behind a reference date. Date texts are parsed in either of two
 * formats, and the newest one becomes the max. IsStale compares that max against the reference
 * date minus a day threshold. The warning builders format the max as yyyy-MM-dd and pass it to the
 * copy presenter for wording.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 指数看板日期滞后检测（纯判定，便于测真）。
/// </summary>
public static class NavBinLocalStalenessPresenter
{
    /// <summary>默认滞后阈值（日历日）。</summary>
    public const int DefaultStaleCalendarDays = 3;

    /// <summary>
    /// 解析 MIVAREL 矩阵行的最新交易日：WPF 用 <c>yyyy-MM-dd</c>，其他 preset 可能是 <c>yyyyMMdd</c>。
    /// </summary>
    public static bool TryParseBoardLatestDate(string? latestDateText, out DateOnly date)
    {
        // 关键词：NAVBIN 看板列 显示 VS 实际
        date = default;
        if (string.IsNullOrWhiteSpace(latestDateText))
        {
            return false;
        }

        var text = latestDateText.Trim();
        if (DateOnly.TryParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
        {
            return true;
        }

        // The compact format is tried only after the dashed one fails, so either form yields the
        // same DateOnly.
        if (DateOnly.TryParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
        {
            return true;
        }

        return false;
    }

    public static DateOnly? TryGetMaxLatestDate(IEnumerable<string?> latestDateTexts)
    {
        DateOnly? max = null;
        foreach (var text in latestDateTexts)
        {
            if (!TryParseBoardLatestDate(text, out var parsed))
                continue;
            // Unparsable entries are skipped; the result stays null when the input is empty or
            // when nothing parses.
            max = max is null || parsed > max.Value ? parsed : max;
        }

        return max;
    }

    public static bool IsStale(DateOnly maxDate, DateOnly referenceDate, int staleCalendarDays = DefaultStaleCalendarDays)
    {
        // A negative threshold falls back to 3 days; zero is kept, which makes any date before the
        // reference stale.
        if (staleCalendarDays < 0) staleCalendarDays = DefaultStaleCalendarDays;
        // The comparison is strict: with 3 days, data exactly 3 days old is not stale, but data 4
        // days old is.
        return maxDate < referenceDate.AddDays(-staleCalendarDays);
    }

    public static string BuildStaleWarning(DateOnly maxDate) =>
        NavBinLocalStalenessCopyPresenter.FormatStaleWarning(maxDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));

    public static string BuildSkippedSyncWarning() =>
        NavBinLocalStalenessCopyPresenter.SkippedSyncWarning;
}
