/*
 * Parses the date texts the as-of table relies on, tests rows against a chosen day, and picks the
 * status and empty-state texts for it. Date texts are reduced to yyyyMMdd integers so they can be
 * compared as plain numbers. The Format methods mostly choose between two
 * BoardHistoryAsOfCopyPresenter templates based on a count, a cache flag or whether the date is
 * today. The weekday helpers map DayOfWeek to the full or short localized names.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>净值历史 历史整表「按日查询」的日期解析、新鲜度判定与提示文案（共享展示契约）。</summary>
public static class BoardHistoryAsOfPresenter
{
    /// <summary>
    /// 冷启动无本地 as-of 记录时的「历史」默认锚点：从热壳 <c>lat</c> 解析时间上界。
    /// 解析不到任何有效 yyyyMMdd 时返回 null，由调用方决策（典型动作是回退到今天）。
    /// </summary>
    public static DateOnly? ResolveDefaultAsOfDate(IEnumerable<string?> latestDateTexts)
    {
        // Only the sequence must be non-null; null or unparsable entries inside it are skipped.
        ArgumentNullException.ThrowIfNull(latestDateTexts);

        // Starts at 0 so that, when nothing parses, the threshold check below returns null.
        int maxYmd = 0;
        foreach (var date in latestDateTexts)
        {
            // Keeps the latest date: for 20240719 and 20240721 the result is 20240721.
            if (TryParseLatestDateYmd(date, out var ymd) && ymd > maxYmd)
            {
                maxYmd = ymd;
            }
        }

        if (maxYmd < 19000101)
        {
            return null;
        }

        // Splits the integer arithmetically: 20240721 gives year 2024, month 7 and day 21.
        int year = maxYmd / 10_000;
        int month = (maxYmd / 100) % 100;
        int day = maxYmd % 100;
        return new DateOnly(year, month, day);
    }

    /// <summary>判定一条热壳 <c>lat</c> 文本是否落在 <paramref name="asOfDate"/> 当日。</summary>
    public static bool MatchesAsOfDate(string? latestDateText, DateOnly asOfDate)
    {
        // Unparsable or blank text never matches any date.
        if (!TryParseLatestDateYmd(latestDateText, out var ymd))
        {
            return false;
        }

        // Encodes the target the same way the parser does, so the two can be compared as equal
        // integers.
        int target = (asOfDate.Year * 10_000) + (asOfDate.Month * 100) + asOfDate.Day;
        return ymd == target;
    }

    /// <summary>把一条热壳 <c>lat</c> 文本解析成 yyyyMMdd（本地日期，不带时间）。</summary>
    public static bool TryParseLatestDateYmd(string? latestDateText, out int ymd)
    {
        // ymd is cleared first, so every false return leaves it at 0.
        ymd = 0;
        if (string.IsNullOrWhiteSpace(latestDateText))
        {
            return false;
        }

        // Trimming lets surrounding spaces pass both the eight-digit check and the general parse.
        var trimmed = latestDateText.Trim();

        // 纯 yyyyMMdd
        if (trimmed.Length == 8 && int.TryParse(trimmed, NumberStyles.None, CultureInfo.InvariantCulture, out var direct) && direct >= 19000101)
        {
            // Eight digits below 19000101 do not stop here; they fall through to the general
            // parse.
            ymd = direct;
            return true;
        }

        // ISO / yyyy-MM-dd / 各类带分隔符格式
        if (DateTime.TryParse(trimmed, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsed))
        {
            // Only the date part is kept, so "2024-07-21 15:00" gives 20240721.
            ymd = (parsed.Year * 10_000) + (parsed.Month * 100) + parsed.Day;
            // A successful parse still reports false when the year is before 1900.
            return ymd >= 19000101;
        }

        // Neither form matched.
        return false;
    }

    /// <summary>
    /// With no rows, the header switches to the no-disclosure text instead of showing a count of
    /// zero.
    /// </summary>
    public static string FormatAsOfHeader(string sectionLabel, DateOnly asOfDate, int rowCount)
    {
        if (rowCount <= 0)
        {
            return BoardHistoryAsOfCopyPresenter.FormatSectionNoDisclosure(sectionLabel, asOfDate);
        }

        return string.Format(CultureInfo.InvariantCulture, UiMessages.Get("BoardHistAsOfPresenterFormatHeader", "{0} {1:yyyy-MM-dd}（{2}）"), sectionLabel, asOfDate, rowCount);
    }

    /// <summary>收窄：状态栏仅当 <paramref name="rowCount"/> &gt; 0 时输出含人数后缀的摘要；空结果改走表内空态文案路径。</summary>
    public static string FormatAsOfDateCaption(DateOnly asOfDate, int rowCount)
    {
        if (rowCount <= 0)
        {
            return BoardHistoryAsOfCopyPresenter.FormatNoDisclosure(asOfDate);
        }

        return string.Format(CultureInfo.InvariantCulture, UiMessages.Get("BoardHistAsOfPresenterFormatDateCaption", "{0:yyyy-MM-dd}（{1}）"), asOfDate, rowCount);
    }

    /// <summary>收窄：仅返回日期串本体（不含括号与人数）。</summary>
    public static string FormatAsOfDateFaceOnly(DateOnly asOfDate) => asOfDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

    /// <summary>
    /// 收窄：生成历史整表空结果面板的大字占位文案。
    /// 判定 <paramref name="asOfDate"/> 是否「今日」（本机时区）：
    /// 是 → 「今日净值尚未公布」（覆盖夜间/周末东财 qsjzrq 滞后尚未产出当日 qdiipreteval 的情形，对齐横向比较 StatusCopyTodayNavPending）；
    /// 否 → 复用 <see cref="BoardHistoryAsOfCopyPresenter.FormatDayNoDisclosure"/>「该日暂无披露」（历史日真无披露）。
    /// 自动回退路径由 <see cref="FormatAsOfHint"/> 在状态栏输出「已回退到 YYYY-MM-DD」，与本方法正交。
    /// </summary>
    public static string FormatAsOfEmptyBody(DateOnly asOfDate, DateOnly? today = null)
    {
        // When no today is passed, the local machine date from DateTime.Today is used.
        var todayResolved = today ?? DateOnly.FromDateTime(DateTime.Today);
        // Only an exact match on today chooses the pending-NAV text; every other date gets the
        // generic no-disclosure text.
        if (asOfDate == todayResolved)
        {
            return BoardHistoryAsOfCopyPresenter.FormatTodayNavPending(asOfDate);
        }

        return BoardHistoryAsOfCopyPresenter.FormatDayNoDisclosure(asOfDate);
    }

    public static string FormatEmptyHint(string sectionLabel)
        => BoardHistoryAsOfCopyPresenter.FormatPickDateHint(sectionLabel);

    public static string FormatAsOfAwaitQueryHint(DateOnly asOfDate)
        => BoardHistoryAsOfCopyPresenter.FormatSelectedReadyQuery(asOfDate);

    /// <summary>
    /// The cache flag decides whether the count is described as local or online.
    /// </summary>
    public static string FormatAsOfRemoteHint(DateOnly asOfDate, int count, bool fromCache)
        => fromCache
            ? BoardHistoryAsOfCopyPresenter.FormatDailyTableLocal(asOfDate, count)
            : BoardHistoryAsOfCopyPresenter.FormatDailyTableOnline(asOfDate, count);

    /// <summary>
    /// A match count of zero or less chooses the miss text, which reports only the source count.
    /// </summary>
    public static string FormatAsOfHint(int sourceCount, int matchedCount, DateOnly asOfDate)
    {
        if (matchedCount <= 0)
        {
            return BoardHistoryAsOfCopyPresenter.FormatDailyFilterMiss(asOfDate, sourceCount);
        }

        return BoardHistoryAsOfCopyPresenter.FormatDailyFilterHit(asOfDate, matchedCount, sourceCount);
    }

    /// <summary>历史整表只读区“按日查询”按钮文案（含本地化星期，如「2026-07-21 周二」）；
    /// 未选日期时沿用 <see cref="BoardHistoryAsOfCopyPresenter.PickDate"/> 「选择日期」。</summary>
    public static string FormatAsOfButtonText(DateOnly? asOfDate)
    {
        // A null date shows the pick-date placeholder instead of a date.
        if (asOfDate is not DateOnly date)
        {
            return BoardHistoryAsOfCopyPresenter.PickDate;
        }

        var dateToken = date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        // The still-nullable argument is passed on, and the weekday helper returns an empty string
        // only for null.
        var weekday = FormatAsOfButtonWeekdayText(asOfDate);
        if (!string.IsNullOrEmpty(weekday))
        {
            // With the default texts this produces something like "2024-07-21 周日".
            return dateToken + " " + weekday;
        }

        return dateToken;
    }

    /// <summary>
    /// Same as the button text but without the weekday suffix.
    /// </summary>
    public static string FormatAsOfButtonDateText(DateOnly? asOfDate)
    {
        if (asOfDate is not DateOnly date)
        {
            return BoardHistoryAsOfCopyPresenter.PickDate;
        }

        return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    }

    /// <summary>按钮上灰色星期小字（简称）；全称用 <see cref="ToWeekdayCn"/>。</summary>
    public static string FormatAsOfButtonWeekdayText(DateOnly? asOfDate)
    {
        // A null date gives an empty string, so callers can append the result unconditionally.
        if (asOfDate is not DateOnly date)
        {
            return string.Empty;
        }

        return ToWeekdayShortCn(date.DayOfWeek);
    }

    /// <summary>
    /// Values outside the seven defined days map to an empty string instead of throwing.
    /// </summary>
    public static string ToWeekdayCn(DayOfWeek dayOfWeek)
        => dayOfWeek switch
        {
            DayOfWeek.Monday => BoardHistoryAsOfCopyPresenter.WeekdayMon,
            DayOfWeek.Tuesday => BoardHistoryAsOfCopyPresenter.WeekdayTue,
            DayOfWeek.Wednesday => BoardHistoryAsOfCopyPresenter.WeekdayWed,
            DayOfWeek.Thursday => BoardHistoryAsOfCopyPresenter.WeekdayThu,
            DayOfWeek.Friday => BoardHistoryAsOfCopyPresenter.WeekdayFri,
            DayOfWeek.Saturday => BoardHistoryAsOfCopyPresenter.WeekdaySat,
            DayOfWeek.Sunday => BoardHistoryAsOfCopyPresenter.WeekdaySun,
            _ => string.Empty
        };

    /// <summary>
    /// Short-name counterpart, with the same empty-string fallback.
    /// </summary>
    public static string ToWeekdayShortCn(DayOfWeek dayOfWeek)
        => dayOfWeek switch
        {
            DayOfWeek.Monday => BoardHistoryAsOfCopyPresenter.WeekdayMonShort,
            DayOfWeek.Tuesday => BoardHistoryAsOfCopyPresenter.WeekdayTueShort,
            DayOfWeek.Wednesday => BoardHistoryAsOfCopyPresenter.WeekdayWedShort,
            DayOfWeek.Thursday => BoardHistoryAsOfCopyPresenter.WeekdayThuShort,
            DayOfWeek.Friday => BoardHistoryAsOfCopyPresenter.WeekdayFriShort,
            DayOfWeek.Saturday => BoardHistoryAsOfCopyPresenter.WeekdaySatShort,
            DayOfWeek.Sunday => BoardHistoryAsOfCopyPresenter.WeekdaySunShort,
            _ => string.Empty
        };
}
