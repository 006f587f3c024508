/*
 * Decides which trading-session timeline an index follows and answers time questions against it:
 * whether the session is open, whether a pre-open window applies, and at what wall-clock moment a
 * minute bar falls. Timelines are plain strings. The A-share timeline uses fixed 09:30–11:30 and
 * 13:00–15:00 windows here, while continuous timelines take their windows, weekend rules and Hong
 * Kong minutes from FundDetailGuZhiTrendPresenter. Minute bars carry a trade-date string and an
 * HHMM minute key. TryComposeSessionDateTime turns these into DateTimes, which the normalising and
 * anchor methods use to drop future bars, merge duplicates and order bars across midnight.
 */
using Mivarel.Application.AppNode;
using Mivarel.Domain;

namespace Mivarel.Presentation;

/// <summary>
/// 指数页与基金详情分时共享的时间轴语义。
/// A 股固定 09:30–11:30 + 13:00–15:00；非 A 股为连续交易窗口（无午休镜像）。
/// </summary>
public static class IndexMarketSessionTimeline
{
    public const string Ashare = "ashare";

    /// <summary>
    /// A missing entry is treated as A-share.
    /// </summary>
    public static string Resolve(IndexMarketEntry? entry)
    {
        if (entry is null)
        {
            return Ashare;
        }

        return Resolve(entry.Code, entry.Category);
    }

    public static string Resolve(string? code, IndexMarketCategory category)
    {
        // A known A-share code wins first, then the code table, then the category. For example,
        // "hsi" becomes "HSI" and gives hk_session whatever the category, while an empty code with
        // category US gives us_session.
        var normalized = (code ?? string.Empty).Trim().ToUpperInvariant();
        if (IndexMarketCategoryResolver.IsKnownAshareIndexCode(normalized))
        {
            return Ashare;
        }

        if (!string.IsNullOrEmpty(normalized))
        {
            var byCode = ResolveByCode(normalized);
            if (byCode is not null)
            {
                return byCode;
            }
        }

        // oil_session and asia_session can only come from the code table, never from a category;
        // an unlisted category falls back to A-share.
        return category switch
        {
            IndexMarketCategory.AShare => Ashare,
            IndexMarketCategory.HongKong => "hk_session",
            IndexMarketCategory.US => "us_session",
            IndexMarketCategory.CommoditySpot => "gold_session",
            IndexMarketCategory.Crypto => "crypto_session",
            IndexMarketCategory.NonUS => "eu_session",
            _ => Ashare
        };
    }

    /// <summary>
    /// Blank text, the literal "ashare" and any string that is not a continuous timeline all count
    /// as A-share, so unknown timelines get A-share rules.
    /// </summary>
    public static bool IsAshareTimeline(string? timeline)
        => string.IsNullOrWhiteSpace(timeline)
           || string.Equals(timeline.Trim(), Ashare, StringComparison.OrdinalIgnoreCase)
           || !FundDetailGuZhiTrendPresenter.IsContinuousTimeline(timeline);

    public static bool IsContinuousTimeline(string? timeline)
        => FundDetailGuZhiTrendPresenter.IsContinuousTimeline(timeline);

    /// <summary>A 股连续竞价窗口（09:30–11:30、13:00–15:00）。</summary>
    public static bool IsAshareSessionOpen(DateTime? now = null)
    {
        // Only Saturday and Sunday are excluded; any other weekday passes to the time checks.
        var dt = now ?? DateTime.Now;
        if (dt.DayOfWeek is DayOfWeek.Saturday or DayOfWeek.Sunday)
        {
            return false;
        }

        // Upper bounds are exclusive, so 11:30:00 and 15:00:00 already count as closed.
        var t = dt.TimeOfDay;
        if (t >= new TimeSpan(9, 30, 0) && t < new TimeSpan(11, 30, 0))
        {
            return true;
        }

        if (t >= new TimeSpan(13, 0, 0) && t < new TimeSpan(15, 0, 0))
        {
            return true;
        }

        return false;
    }

    public static bool IsSessionOpen(string? timeline, DateTime? now = null)
    {
        var dt = now ?? DateTime.Now;
        var normalized = (timeline ?? string.Empty).Trim();
        // The A-share test runs before the weekend and continuous checks, so unknown timelines
        // never reach them.
        if (string.IsNullOrEmpty(normalized) || IsAshareTimeline(normalized))
        {
            return IsAshareSessionOpen(dt);
        }

        if (FundDetailGuZhiTrendPresenter.IsCtradeWeekendClosed(normalized, dt))
        {
            return false;
        }

        if (string.Equals(normalized, "hk_session", StringComparison.OrdinalIgnoreCase))
        {
            // The time of day is passed as minutes since midnight, for example 10:15 as 615.
            var minutes = (int)dt.TimeOfDay.TotalMinutes;
            return FundDetailGuZhiTrendPresenter.IsInHkSessionMinutes(
                minutes,
                180);
        }

        if (IsContinuousTimeline(normalized))
        {
            // The continuous window is resolved around dt itself; timelines matching none of the
            // branches fall back to A-share hours.
            return FundDetailGuZhiTrendPresenter.IsInContinuousSessionWindow(dt, normalized, dt);
        }

        return IsAshareSessionOpen(dt);
    }

    public static bool IsSessionOpen(IndexMarketEntry? entry, DateTime? now = null)
        => IsSessionOpen(Resolve(entry), now);

    /// <summary>A 股集合竞价窗口 09:00–09:30。</summary>
    public static bool IsAsharePreOpen(DateTime? now = null)
    {
        // Only the time of day is checked, so this is also true at 09:15 on a weekend.
        var t = (now ?? DateTime.Now).TimeOfDay;
        return t >= new TimeSpan(9, 0, 0) && t < new TimeSpan(9, 30, 0);
    }

    /// <summary>
    /// 非 A 股开盘前 30 分钟：主图留白，禁止把昨收 held 线投射到开盘前意图格。
    /// 港股为 09:00–09:30；A 股与全天候品种返回 false。
    /// </summary>
    public static bool IsNonAsharePreOpenBlankWindow(string? timeline, DateTime? now = null)
    {
        var normalized = (timeline ?? string.Empty).Trim();
        if (string.IsNullOrEmpty(normalized) || IsAshareTimeline(normalized))
        {
            return false;
        }

        // Timelines that trade around the clock have no pre-open blank window.
        if (string.Equals(normalized, "crypto_session", StringComparison.OrdinalIgnoreCase)
            || string.Equals(normalized, "gold_session", StringComparison.OrdinalIgnoreCase)
            || string.Equals(normalized, "oil_session", StringComparison.OrdinalIgnoreCase)
            || string.Equals(normalized, "spot24h", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var dt = now ?? DateTime.Now;
        if (string.Equals(normalized, "hk_session", StringComparison.OrdinalIgnoreCase))
        {
            var t = dt.TimeOfDay;
            return t >= new TimeSpan(9, 0, 0) && t < new TimeSpan(9, 30, 0);
        }

        if (!IsContinuousTimeline(normalized))
        {
            return false;
        }

        // For a window opening at 15:30, this is true from 15:00 up to but not including 15:30.
        var (sessionOpen, _) = FundDetailGuZhiTrendPresenter.ResolveContinuousSessionWindow(normalized, dt);
        var preOpen = sessionOpen.AddMinutes(-30);
        return dt >= preOpen && dt < sessionOpen;
    }

    /// <summary>
    /// A 股实时判门：墙钟落在竞价 / 连续竞价 / 收盘后缓冲。
    /// 缓冲默认 3 分钟（覆盖收市集合竞价与偶发刷新尾巴）。
    /// </summary>
    public static readonly TimeSpan AshareLiveFreshness = TimeSpan.FromMinutes(3);

    /// <summary>
    /// Callers pass the upper-cased code; silver codes share gold_session with gold.
    /// </summary>
    private static string? ResolveByCode(string code)
        => code switch
        {
            "BTCUSD" or "ETHUSD" or "BTC" or "ETH" => "crypto_session",
            "XAU" or "AU" => "gold_session",
            "XAGUSD" or "XAG" or "AG" => "gold_session",
            "WTI" or "CL" or "SC" or "BRENT" => "oil_session",
            "AUS200" or "TWN" or "N225" => "asia_session",
            "NASDAQ" or "US2000" or "DJI" or "NDX" or "SPX" or "SP500" or "DJIA" or "IXIC" => "us_session",
            "DAX" or "FRA40" or "FTSE" or "EUSTX50" => "eu_session",
            "HSTECH" or "HSI" or "HSCEI" => "hk_session",
            _ => null
        };

    /// <summary>
    /// Needs both a parseable trade date and a valid HHMM key; for example, key 1305 on a parsed
    /// day gives 13:05 that day.
    /// </summary>
    public static bool TryComposeDateTime(string tradeDate, int minuteKey, out DateTime time)
    {
        time = default;
        if (!TryParseTradeDate(tradeDate, out var tradeDay))
        {
            return false;
        }

        if (!TryComposeDateTimeOnDay(tradeDay, minuteKey, out time))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 按 timeline 合成分钟柱墙钟（无交易日时在 session 窗口内定位日期）。
    /// 非连续 session 与 A 股默认路径等同 <see cref="TryComposeDateTime"/>。
    /// </summary>
    public static bool TryComposeSessionDateTime(
        string tradeDate,
        int minuteKey,
        string? timeline,
        DateTime anchor,
        out DateTime time)
    {
        time = default;
        // Non-continuous timelines always need the trade date, so the anchor is unused on that
        // path.
        if (!IsContinuousTimeline(timeline))
        {
            return TryComposeDateTime(tradeDate, minuteKey, out time);
        }

        if (!TryMinuteKeyParts(minuteKey, out var hour, out var minute))
        {
            return false;
        }

        // An explicit trade date wins without checking that the time lies inside the session
        // window.
        if (TryParseTradeDate(tradeDate, out var tradeDay))
        {
            time = tradeDay.AddHours(hour).AddMinutes(minute);
            return true;
        }

        // Without a usable date, each calendar day spanned by the window around the anchor is
        // tried in turn. For a window from 22:00 on day D to 05:00 on D+1, key 0130 fails on D
        // (before the open) and lands on D+1 at 01:30.
        var (sessionOpen, sessionClose) = FundDetailGuZhiTrendPresenter.ResolveContinuousSessionWindow(timeline, anchor);
        for (var day = sessionOpen.Date; day <= sessionClose.Date; day = day.AddDays(1))
        {
            var candidate = day.AddHours(hour).AddMinutes(minute);
            if (candidate >= sessionOpen && candidate <= sessionClose)
            {
                time = candidate;
                return true;
            }
        }

        // A key outside the window fails, which makes the normaliser drop that bar.
        return false;
    }

    /// <summary>
    /// 去重窗口字面重叠 + 按真实 session 墙钟排序，避免跨午夜批次 append 后末行错位。
    /// </summary>
    public static IReadOnlyList<MarketMinuteBar> NormalizeContinuousMinuteBars(
        IReadOnlyList<MarketMinuteBar> bars,
        string? timeline,
        DateTime? now = null)
    {
        // Empty input or a non-continuous timeline returns the same list instance unchanged.
        if (bars.Count == 0 || !IsContinuousTimeline(timeline))
        {
            return bars;
        }

        var anchor = now ?? DateTime.Now;
        var resolved = new Dictionary<string, (MarketMinuteBar Bar, DateTime At)>(StringComparer.Ordinal);
        foreach (var bar in bars)
        {
            // Bars that cannot be placed, or that lie after the anchor, are left out of the
            // result.
            if (!TryComposeSessionDateTime(bar.TradeDate, bar.MinuteKey, timeline, anchor, out var barTime)
                || barTime > anchor)
            {
                continue;
            }

            // The key uses the literal trade-date string and a zero-padded minute key, so 930
            // becomes "0930". The same key always composes to the same time, so ">=" lets the last
            // occurrence in the input replace earlier ones.
            var key = $"{bar.TradeDate}|{bar.MinuteKey:D4}";
            if (!resolved.TryGetValue(key, out var existing) || barTime >= existing.At)
            {
                resolved[key] = (bar, barTime);
            }
        }

        // Sorting by composed time rather than by key puts 23:59 on one day before 00:01 on the
        // next.
        return resolved.Values
            .OrderBy(item => item.At)
            .Select(item => item.Bar)
            .ToArray();
    }

    /// <summary>连续 session 分钟图用墙钟 anchor；A 股默认仍用 DateTime.Now。</summary>
    public static DateTime ResolveMinuteChartAnchor(
        string? timeline,
        IReadOnlyList<int>? minuteKeys,
        string tradeDate,
        IReadOnlyList<string>? tradeDates = null,
        DateTime? now = null)
    {
        var anchor = now ?? DateTime.Now;
        // Non-continuous timelines, or no keys, just use the current time.
        if (!IsContinuousTimeline(timeline) || minuteKeys is null || minuteKeys.Count <= 0)
        {
            return anchor;
        }

        var latest = DateTime.MinValue;
        for (var i = 0; i < minuteKeys.Count; i++)
        {
            var tradeDayStr = ResolveBarTradeDate(tradeDates, i, tradeDate);
            // Bars after the anchor are skipped, and on equal times the earlier index is kept; if
            // no bar qualifies, the anchor itself is returned.
            if (!TryComposeSessionDateTime(tradeDayStr, minuteKeys[i], timeline, anchor, out var barTime)
                || barTime > anchor
                || barTime <= latest)
            {
                continue;
            }

            latest = barTime;
        }

        return latest > DateTime.MinValue ? latest : anchor;
    }

    /// <summary>返回墙钟之前最晚一根已合成柱的索引，否则 -1。</summary>
    public static int ResolveLiveMinuteBarIndex(
        string? timeline,
        IReadOnlyList<int> minuteKeys,
        string tradeDate,
        IReadOnlyList<string>? tradeDates = null,
        DateTime? now = null)
    {
        var anchor = now ?? DateTime.Now;
        var liveIndex = -1;
        var latest = DateTime.MinValue;
        for (var i = 0; i < minuteKeys.Count; i++)
        {
            var dayStr = ResolveBarTradeDate(tradeDates, i, tradeDate);
            // Bars are composed against the current time and those after it are ignored. A
            // non-continuous timeline with an unparseable date places no bar and yields -1.
            if (!TryComposeSessionDateTime(dayStr, minuteKeys[i], timeline, anchor, out var barTime)
                || barTime > anchor)
            {
                continue;
            }

            // Equal times are not skipped, so a tie resolves to the later index, unlike
            // ResolveMinuteChartAnchor.
            if (barTime < latest)
            {
                continue;
            }

            latest = barTime;
            liveIndex = i;
        }

        return liveIndex;
    }

    public static string ResolveBarTradeDate(
        IReadOnlyList<string>? tradeDates,
        int index,
        string fallbackTradeDate)
    {
        // The per-bar date is used only when the index is in range and the entry is not blank;
        // otherwise the fallback is used, and a null fallback becomes an empty string.
        if (tradeDates is { Count: > 0 } && index >= 0 && index < tradeDates.Count
            && !string.IsNullOrWhiteSpace(tradeDates[index]))
        {
            return tradeDates[index];
        }

        return fallbackTradeDate ?? string.Empty;
    }

    private static bool TryComposeDateTimeOnDay(DateTime day, int minuteKey, out DateTime time)
    {
        time = default;
        if (!TryMinuteKeyParts(minuteKey, out var hour, out var minute))
        {
            return false;
        }

        time = day.Date.AddHours(hour).AddMinutes(minute);
        return true;
    }

    private static bool TryMinuteKeyParts(int minuteKey, out int hour, out int minute)
    {
        hour = 0;
        minute = 0;
        // A negative key is read as 0, which means midnight. A key such as 2400 or 1260 fails
        // because the hour exceeds 23 or the minute exceeds 59.
        var normalized = minuteKey < 0 ? 0 : minuteKey;
        hour = normalized / 100;
        minute = normalized % 100;
        return hour <= 23 && minute <= 59;
    }

    private static bool TryParseTradeDate(string tradeDate, out DateTime day)
    {
        day = default;
        var normalized = (tradeDate ?? string.Empty).Trim();
        // Strings shorter than eight characters are rejected before any parsing.
        if (normalized.Length < 8)
        {
            return false;
        }

        // 快照侧 tradeDate 可能是短日期（如 "2026-5-6"）。这里补一层解析兜底，
        // 保证“连续竞价归并”在短日期格式下仍然成立，避免跨午夜段把当日尾盘误切掉。
        if (DateTime.TryParse(normalized, out var parsed))
        {
            day = parsed.Date;
            return true;
        }

        // The fallback keeps only digits and reads the first eight as year, month and day; any
        // digits after the eighth are ignored.
        var digits = new string(normalized.Where(char.IsDigit).ToArray());
        if (digits.Length >= 8
            && int.TryParse(digits.AsSpan(0, 4), out var y)
            && int.TryParse(digits.AsSpan(4, 2), out var m)
            && int.TryParse(digits.AsSpan(6, 2), out var d))
        {
            // The DateTime constructor throws on an impossible month or day, such as 13 or 32, and
            // that case is reported as a failed parse.
            try
            {
                day = new DateTime(y, m, d);
                return true;
            }
            catch
            {
                return false;
            }
        }

        return false;
    }
}
