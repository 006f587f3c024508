/*
 * Turns a fund's raw intraday valuation points into chart data for a today-relative trend line. It
 * first resolves which timeline a series follows: one of eight continuous overseas, commodity or
 * crypto timelines, or the A-share day session. It then filters the points to that timeline's
 * current window, cleans out duplicates, spikes and flat tails, and maps each time to a 0–1
 * horizontal ratio. TryBuild drives that path and stores the resolved timeline in the chart data,
 * which the cache-staleness checks later read back. The window, filter, ratio and tick helpers for
 * a timeline share the same minute rules, so a point's ratio lines up with that timeline's axis
 * ticks. The remaining methods format labels, hover text, status strings and tag placement for the
 * rendered chart.
 */
using System.Globalization;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>
/// 基金页「今日估值」相对走势：连续型时轴（外盘 / 港股 / 欧股 / 商品 / 加密）与 A 股场内分时的点过滤、横轴映射与刻度。
/// </summary>
public static class FundDetailGuZhiTrendPresenter
{
    /// <summary>
    /// Second way a day counts as dense in IsDenseAshareIntradayDay: at least two points whose
    /// first and last times are this far apart, even with fewer than MinAshareIntradayPoints
    /// points.
    /// </summary>
    public static readonly TimeSpan MinAshareIntradaySpan = TimeSpan.FromHours(2);

    /// <summary>
    /// Timeline names accepted as continuous. Lookups trim first and ignore case, so " US_SESSION "
    /// matches. Any other value, including an empty one, sends TryBuild down the A-share
    /// day-session path.
    /// </summary>
    private static readonly HashSet<string> ContinuousTimelines = new(StringComparer.OrdinalIgnoreCase)
    {
        "gold_session",
        "crypto_session",
        "spot24h",
        "us_session",
        "hk_session",
        "asia_session",
        "oil_session",
        "eu_session"
    };

    /// <summary>
    /// Maps a theme key to benchmark display text for BuildSpotNote; both oil themes share the WTI
    /// text. Three commodity keys here have no entry in RelativeThemeTimeline. Without a stored
    /// timeline they are therefore not continuous, and their note uses the spot24h axis text.
    /// </summary>
    private static readonly Dictionary<string, string> RelativeThemeBenchmark = new(StringComparer.OrdinalIgnoreCase)
    {
        ["gold_spot"] = FundDetailGuZhiTrendCopyPresenter.SpotGold,
        ["silver_spot"] = FundDetailGuZhiTrendCopyPresenter.SpotSilver,
        ["oil_wti"] = FundDetailGuZhiTrendCopyPresenter.SpotWti,
        ["oil_brent"] = FundDetailGuZhiTrendCopyPresenter.SpotWti,
        ["commodity_copper"] = FundDetailGuZhiTrendCopyPresenter.SpotCopper,
        ["commodity_soymeal"] = FundDetailGuZhiTrendCopyPresenter.FuturesSoyMeal,
        ["commodity_energy_chem"] = FundDetailGuZhiTrendCopyPresenter.FuturesEnergyChem,
        ["commodity_futures"] = FundDetailGuZhiTrendCopyPresenter.FuturesCommodity,
        ["us_nas100"] = FundDetailGuZhiTrendCopyPresenter.Nasdaq100,
        ["us_spx"] = FundDetailGuZhiTrendCopyPresenter.Sp500,
        ["us_dji"] = FundDetailGuZhiTrendCopyPresenter.DowJones,
        ["us_russell"] = FundDetailGuZhiTrendCopyPresenter.Russell2000,
        ["us_rsph"] = FundDetailGuZhiTrendCopyPresenter.SpHealthEqual,
        ["us_s5inft"] = FundDetailGuZhiTrendCopyPresenter.Sp500InfoTech,
        ["us_spxew"] = FundDetailGuZhiTrendCopyPresenter.Sp500Equal,
        ["us_spsibi"] = FundDetailGuZhiTrendCopyPresenter.SpBiotech,
        ["us_spsiop"] = FundDetailGuZhiTrendCopyPresenter.SpOilGasUpstream,
        ["us_ixc"] = FundDetailGuZhiTrendCopyPresenter.GlobalOilEnergy,
        ["us_spxqup"] = FundDetailGuZhiTrendCopyPresenter.SpUsQualityConsumer,
        ["us_sghnw"] = FundDetailGuZhiTrendCopyPresenter.GlobalHealthcare,
        ["us_spg1200"] = FundDetailGuZhiTrendCopyPresenter.GlobalGrowth,
        ["us_sp100ew"] = FundDetailGuZhiTrendCopyPresenter.Sp100Equal,
        ["us_kcam"] = FundDetailGuZhiTrendCopyPresenter.KenshoAdvancedMfg,
        ["us_kcnev"] = FundDetailGuZhiTrendCopyPresenter.KenshoEv,
        ["hk_hsi"] = FundDetailGuZhiTrendCopyPresenter.HangSeng,
        ["hk_hstech"] = FundDetailGuZhiTrendCopyPresenter.HangSengTech,
        ["hk_hscei"] = FundDetailGuZhiTrendCopyPresenter.HangSengChinaEnterprises,
        ["hk_hsmc"] = FundDetailGuZhiTrendCopyPresenter.HkMidSmall,
        ["jp_nikkei"] = FundDetailGuZhiTrendCopyPresenter.Nikkei225,
        ["eu_stoxx"] = FundDetailGuZhiTrendCopyPresenter.EuroStoxx50,
        ["uk_ftse"] = FundDetailGuZhiTrendCopyPresenter.Ftse100,
        ["de_dax"] = FundDetailGuZhiTrendCopyPresenter.Dax,
        ["fr_cac"] = FundDetailGuZhiTrendCopyPresenter.Cac40,
        ["eu_glux"] = FundDetailGuZhiTrendCopyPresenter.GlobalConsumer
    };

    /// <summary>
    /// Maps a theme key to a timeline. ResolveContinuousTimeline consults it only when the stored
    /// timeline is blank or not one of ContinuousTimelines. A theme missing here resolves to an
    /// empty timeline.
    /// </summary>
    private static readonly Dictionary<string, string> RelativeThemeTimeline = new(StringComparer.OrdinalIgnoreCase)
    {
        ["gold_spot"] = "gold_session",
        ["silver_spot"] = "spot24h",
        ["oil_wti"] = "oil_session",
        ["oil_brent"] = "oil_session",
        ["commodity_copper"] = "spot24h",
        ["us_nas100"] = "us_session",
        ["us_spx"] = "us_session",
        ["us_dji"] = "us_session",
        ["us_russell"] = "us_session",
        ["us_rsph"] = "us_session",
        ["us_s5inft"] = "us_session",
        ["us_spxew"] = "us_session",
        ["us_spsibi"] = "us_session",
        ["us_spsiop"] = "us_session",
        ["us_ixc"] = "us_session",
        ["us_spxqup"] = "us_session",
        ["us_sghnw"] = "us_session",
        ["us_spg1200"] = "us_session",
        ["us_sp100ew"] = "us_session",
        ["us_kcam"] = "us_session",
        ["us_kcnev"] = "us_session",
        ["hk_hsi"] = "hk_session",
        ["hk_hstech"] = "hk_session",
        ["hk_hscei"] = "hk_session",
        ["hk_hsmc"] = "hk_session",
        ["jp_nikkei"] = "asia_session",
        ["eu_stoxx"] = "eu_session",
        ["uk_ftse"] = "eu_session",
        ["de_dax"] = "eu_session",
        ["fr_cac"] = "eu_session",
        ["eu_glux"] = "eu_session"
    };

    /// <summary>
    /// Default age limit for IsGuZhiTrendLive when the caller passes no freshness.
    /// </summary>
    public static readonly TimeSpan LiveFreshness = TimeSpan.FromMinutes(30);

    /// <summary>默认拉取天数（非连续型）。</summary>
    public const int DefaultDays = 3;

    /// <summary>连续时轴拉取天数。</summary>
    public const int ContinuousSessionDays = 2;

    public const int FallbackDays = 30;
    /// <summary>A 股分时视为稠密的最少点数。</summary>
    public const int MinAshareIntradayPoints = 30;

    /// <summary>图表标签与横轴左右边缘的留白。</summary>
    public const double ChartTagEdgePadding = 2;

    /// <summary>竖线右侧竖直净空；不足时标签移到竖线左侧。</summary>
    public const double ChartTagCrosshairGap = 4;

    /// <summary>
    /// 连续型时轴可见点：港股 / 欧股按交易分钟过滤，其余按会话窗口（spot24h 为最新点或当前时间前 24h）。
    /// </summary>
    public static List<FundGuZhiTrendPoint> FilterToContinuousWindow(
        IReadOnlyList<FundGuZhiTrendPoint> ordered,
        string gzTimeline,
        DateTime now,
        string? theme = null)
    {
        // Returning early keeps the spot24h branch from indexing ordered[^1] on an empty list.
        if (ordered.Count == 0)
        {
            return [];
        }

        // Only the final filter uses this generic window; the hk_session and eu_session branches
        // filter by minute of day and ignore it. Points must arrive sorted by time, since the
        // spot24h branch reads the last element as the newest.
        var (start, end) = ResolveContinuousSessionWindow(gzTimeline, now);
        if (string.Equals(gzTimeline, "spot24h", StringComparison.OrdinalIgnoreCase))
        {
            // spot24h slides the 24-hour window to end at the later of the newest point and now,
            // so a point stamped slightly ahead of the clock stays visible. Example: newest 10:20
            // with now 10:15 gives a window from 10:20 the previous day to 10:20.
            var pointMax = ordered[^1].Time;
            end = pointMax > now ? pointMax : now;
            start = end.AddHours(-24);
        }
        if (string.Equals(gzTimeline, "hk_session", StringComparison.OrdinalIgnoreCase))
        {
            // hk_hsmc charts only the day cash session, 09:30–12:00 and 13:00–16:00; other HK
            // themes also keep the overnight segments.
            if (IsHkCashSessionTheme(theme))
            {
                // Points are filtered by minute of day, then only the latest calendar day is kept,
                // since the axis maps minutes of a single day.
                return KeepLatestCalendarDay(ordered.Where(p => IsInHkCashSessionMinutes(p.Time.Hour * 60 + p.Time.Minute)).ToList());
            }
            // The overnight end depends on theme and weekday: normally 03:00, but 00:55 for
            // hk_hscei from Friday 17:15 through early Saturday. Points are then grouped by plain
            // calendar date, so the 00:00–03:00 tail stays with the day it is stamped on, matching
            // an axis that starts at 00:00.
            var overnightEnd = ResolveHkOvernightEndMinutes(theme, now);
            return KeepLatestCalendarDay(ordered
                .Where(p => IsInHkSessionMinutes(p.Time.Hour * 60 + p.Time.Minute, overnightEnd))
                .ToList());
        }
        if (string.Equals(gzTimeline, "eu_session", StringComparison.OrdinalIgnoreCase))
        {
            // European sessions run from a theme-specific open through midnight to about 04:00, so
            // the day boundary is shifted to dayStart. With 08:15, a Wednesday 02:00 point counts
            // as Tuesday and is kept alongside Tuesday's points.
            var dayStart = ResolveEuDayStartMinutes(theme, now);
            var overnightEnd = ResolveEuOvernightEndMinutes(now);
            return KeepLatestCalendarDay(ordered
                .Where(p => IsInEuSessionMinutes(p.Time.Hour * 60 + p.Time.Minute, dayStart, overnightEnd))
                .ToList(), dayStart);
        }

        // The remaining timelines (gold, crypto, US, oil, Asia and spot24h) keep points inside the
        // resolved window, with both ends inclusive.
        return ordered
            .Where(p => p.Time >= start && p.Time <= end)
            .ToList();
    }

    /// <summary>只保留最新一日的点；日界为 dayStartMinutes，其前的跨零点夜盘归前一日。</summary>
    private static List<FundGuZhiTrendPoint> KeepLatestCalendarDay(List<FundGuZhiTrendPoint> points, int dayStartMinutes = 0)
    {
        if (points.Count == 0)
        {
            return points;
        }
        // Shifting every time back by dayStartMinutes before taking the date moves the day
        // boundary; with 0 it is plain midnight. The newest point decides which day survives, and
        // the input order is kept.
        var latestDay = points.Max(p => p.Time).AddMinutes(-dayStartMinutes).Date;
        return points.Where(p => p.Time.AddMinutes(-dayStartMinutes).Date == latestDay).ToList();
    }

    /// <summary>
    /// 连续型时轴周末闭市判定：黄金 / 欧股 / spot24h 按金价口径，加密不闭市，其余按油价亚盘口径。
    /// </summary>
    public static bool IsCtradeWeekendClosed(string gzTimeline, DateTime anchor)
    {
        // Blank, crypto and non-continuous timelines never count as a weekend close, so only the
        // seven other continuous timelines reach the weekday checks.
        var t = (gzTimeline ?? string.Empty).Trim();
        if (string.IsNullOrEmpty(t))
        {
            return false;
        }
        if (string.Equals(t, "crypto_session", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }
        if (!IsContinuousTimeline(t))
        {
            return false;
        }
        // Gold, European and spot24h use the gold cutoff (Saturday after 05:55). US, HK, Asia and
        // oil use the oil cutoff (Saturday after 04:55). Both reopen Monday at 06:00.
        if (string.Equals(t, "gold_session", StringComparison.OrdinalIgnoreCase) ||
            string.Equals(t, "eu_session", StringComparison.OrdinalIgnoreCase) ||
            string.Equals(t, "spot24h", StringComparison.OrdinalIgnoreCase))
        {
            return IsGoldWeekendClosed(anchor);
        }
        return IsOilAsiaWeekendClosed(anchor);
    }

    /// <summary>黄金 / 欧美外盘周末闭市（周六 05:55 后至周一 06:00 前）。</summary>
    public static bool IsGoldWeekendClosed(DateTime anchor)
    {
        // 355 is 05:55 and 360 is 06:00. Seconds are ignored, so Saturday 05:55:59 still counts as
        // open, and so does Monday 06:00:00.
        var minuteOfDay = anchor.Hour * 60 + anchor.Minute;
        if (anchor.DayOfWeek == DayOfWeek.Saturday && minuteOfDay > 355)
        {
            return true;
        }
        if (anchor.DayOfWeek == DayOfWeek.Sunday)
        {
            return true;
        }
        if (anchor.DayOfWeek == DayOfWeek.Monday && minuteOfDay < 360)
        {
            return true;
        }
        return false;
    }

    /// <summary>外盘周末冻结锚定的上一交易日周五（横轴起点）。</summary>
    public static DateTime ResolveGoldFrozenFridayDate(DateTime anchor)
    {
        // Gold and oil share the same Friday lookup.
        return ResolveOilAsiaFrozenFridayDate(anchor);
    }

    /// <summary>黄金 / 欧美外盘连续窗口（06:00 ~ 次日 05:55；周末冻结在上一交易日周五）。</summary>
    public static (DateTime Start, DateTime End) ResolveGoldSessionWindow(DateTime anchor)
    {
        // On a weekend close the window freezes on the previous Friday's session. Example: Sunday
        // 14:00 gives Friday 06:00 to Saturday 05:55, so the chart keeps the last full session.
        if (IsGoldWeekendClosed(anchor))
        {
            var friday = ResolveGoldFrozenFridayDate(anchor);
            var saturday = friday.AddDays(1);
            return (friday.AddHours(6), saturday.AddHours(5).AddMinutes(55));
        }
        // On trading days the session opens at 06:00 and lasts 24 hours less five minutes. Before
        // 06:00 the anchor belongs to the previous day's session: Tuesday 03:00 gives Monday 06:00
        // to Tuesday 05:55.
        var dayStart = anchor.Date;
        var sessionOpen = dayStart.AddHours(6);
        var start = anchor < sessionOpen ? sessionOpen.AddDays(-1) : sessionOpen;
        var next = start.AddDays(1);
        var end = next.AddMinutes(-5);
        return (start, end);
    }

    /// <summary>
    /// 油价亚盘外盘周末闭市：周六 04:55 后、周日全天、周一 06:00 前。
    /// </summary>
    public static bool IsOilAsiaWeekendClosed(DateTime anchor)
    {
        // 295 is 04:55 and 360 is 06:00. The shape matches the gold check but closes an hour
        // earlier on Saturday.
        var minuteOfDay = anchor.Hour * 60 + anchor.Minute;
        if (anchor.DayOfWeek == DayOfWeek.Saturday && minuteOfDay > 295)
        {
            return true;
        }
        if (anchor.DayOfWeek == DayOfWeek.Sunday)
        {
            return true;
        }
        if (anchor.DayOfWeek == DayOfWeek.Monday && minuteOfDay < 360)
        {
            return true;
        }
        return false;
    }

    /// <summary>油价亚盘周末冻结锚定的上一交易日周五（横轴起点）。</summary>
    public static DateTime ResolveOilAsiaFrozenFridayDate(DateTime anchor)
    {
        // Weekend anchors step back to the Friday before them (Saturday −1, Sunday −2, Monday −3
        // days); other weekdays simply return the previous day. The window builders in this class
        // call it only for anchors already judged weekend-closed.
        return anchor.DayOfWeek switch
        {
            DayOfWeek.Saturday => anchor.Date.AddDays(-1),
            DayOfWeek.Sunday => anchor.Date.AddDays(-2),
            DayOfWeek.Monday => anchor.Date.AddDays(-3),
            _ => anchor.Date.AddDays(-1),
        };
    }

    /// <summary>油价亚盘连续窗口（06:00 ~ 次日 04:59；周五起始时为次日 04:55）。</summary>
    public static (DateTime Start, DateTime End) ResolveOilAsiaSessionWindow(DateTime anchor)
    {
        // A weekend-closed oil or Asia window freezes on Friday 06:00 to Saturday 04:55.
        if (IsOilAsiaWeekendClosed(anchor))
        {
            var friday = ResolveOilAsiaFrozenFridayDate(anchor);
            var saturday = friday.AddDays(1);
            return (friday.AddHours(6), saturday.AddHours(4).AddMinutes(55));
        }
        // The end is built from start's date, so a session that started the previous day still
        // ends the next morning. Tuesday 07:00 gives Tuesday 06:00 to Wednesday 04:59. A
        // Friday-started session ends at Saturday 04:55, matching the weekend cutoff.
        var dayStart = anchor.Date;
        var sessionOpen = dayStart.AddHours(6);
        var start = anchor < sessionOpen ? sessionOpen.AddDays(-1) : sessionOpen;
        var next = start.Date.AddDays(1);
        var end = start.DayOfWeek == DayOfWeek.Friday
            ? next.AddHours(4).AddMinutes(55)
            : next.AddHours(4).AddMinutes(59);
        return (start, end);
    }

    /// <summary>
    /// 加密连续窗口：平日 05:01 ~ 次日 04:59；周日分 05:01~11:59 与 12:00~次日 04:59 两段；
    /// 周一 04:59 前沿用周日 12:00 起的窗口。
    /// </summary>
    public static (DateTime Start, DateTime End) ResolveCryptoSessionWindow(DateTime anchor)
    {
        // Crypto has no weekend close. Its window anchors on 05:01 rather than 06:00, and Sunday
        // is split at noon into two shorter windows.
        var day = anchor.Date;
        var minuteOfDay = anchor.Hour * 60 + anchor.Minute;
        // 299 is 04:59, so early Monday still belongs to the Sunday evening window: Sunday 12:00
        // to Monday 04:59.
        if (anchor.DayOfWeek == DayOfWeek.Monday && minuteOfDay <= 299)
        {
            return (day.AddDays(-1).AddHours(12), day.AddHours(4).AddMinutes(59));
        }
        if (anchor.DayOfWeek == DayOfWeek.Sunday)
        {
            var morningStart = day.AddHours(5).AddMinutes(1);
            var morningEnd = day.AddHours(11).AddMinutes(59);
            var eveningStart = day.AddHours(12);
            var eveningEnd = day.AddDays(1).AddHours(4).AddMinutes(59);
            // Sunday 09:00 gives 05:01–11:59, and Sunday 13:00 gives 12:00 to Monday 04:59. Sunday
            // before 05:01 falls through to the Saturday-started window, Saturday 05:01 to Sunday
            // 04:59.
            if (anchor >= morningStart && anchor <= morningEnd)
            {
                return (morningStart, morningEnd);
            }
            if (anchor >= eveningStart)
            {
                return (eveningStart, eveningEnd);
            }
            return (day.AddDays(-1).AddHours(5).AddMinutes(1), day.AddHours(4).AddMinutes(59));
        }
        // Other days follow the same 05:01 rule. Example: Wednesday 04:00 gives Tuesday 05:01 to
        // Wednesday 04:59.
        var sessionOpen = day.AddHours(5).AddMinutes(1);
        var start = anchor < sessionOpen ? sessionOpen.AddDays(-1) : sessionOpen;
        var end = start.Date.AddDays(1).AddHours(4).AddMinutes(59);
        return (start, end);
    }

    /// <summary>
    /// 连续型时轴起止。
    /// spot24h：当前前 24h；港股：当日 00:00~次日 03:00；美股：06:00~次日 04:55；黄金等：06:00~次日 05:55。
    /// </summary>
    public static (DateTime Start, DateTime End) ResolveContinuousSessionWindow(string gzTimeline, DateTime anchor)
    {
        // Null and padded values are trimmed, and names compare without case. Unknown or
        // non-continuous names fall through to the 24 hours before the anchor, the same as
        // spot24h.
        var timeline = gzTimeline?.Trim() ?? string.Empty;
        if (string.Equals(timeline, "spot24h", StringComparison.OrdinalIgnoreCase))
        {
            return (anchor.AddHours(-24), anchor);
        }
        if (string.Equals(timeline, "crypto_session", StringComparison.OrdinalIgnoreCase))
        {
            return ResolveCryptoSessionWindow(anchor);
        }
        if (string.Equals(timeline, "us_session", StringComparison.OrdinalIgnoreCase))
        {
            // US sessions reuse the gold start, including its weekend freeze, and end an hour
            // earlier: start plus one day, minus one hour and five minutes. Example: Tuesday 06:00
            // to Wednesday 04:55.
            var gold = ResolveGoldSessionWindow(anchor);
            var end = gold.Start.AddDays(1).AddHours(-1).AddMinutes(-5); // 04:55
            return (gold.Start, end);
        }
        if (string.Equals(timeline, "hk_session", StringComparison.OrdinalIgnoreCase))
        {
            // The HK range covers the anchor's whole calendar day plus the early-morning tail to
            // 03:00, with no weekend handling.
            var tradingDay = anchor.Date;
            var start = tradingDay;
            var end = tradingDay.AddDays(1).AddHours(3);
            return (start, end);
        }
        if (string.Equals(timeline, "oil_session", StringComparison.OrdinalIgnoreCase) ||
            string.Equals(timeline, "asia_session", StringComparison.OrdinalIgnoreCase))
        {
            return ResolveOilAsiaSessionWindow(anchor);
        }
        // Only gold_session and eu_session reach this point, and both use the gold window.
        if (IsContinuousTimeline(timeline))
        {
            return ResolveGoldSessionWindow(anchor);
        }
        return (anchor.AddHours(-24), anchor);
    }

    /// <summary>判断时间点是否落在当前连续交易窗口内。</summary>
    public static bool IsInContinuousSessionWindow(DateTime time, string gzTimeline, DateTime now)
    {
        // Both ends are inclusive.
        var (start, end) = ResolveContinuousSessionWindow(gzTimeline, now);
        return time >= start && time <= end;
    }

    /// <summary>连续型估值按自然时间占交易窗口比例。</summary>
    public static IReadOnlyList<double> BuildWallClockXRatios(
        IReadOnlyList<DateTime> times,
        string gzTimeline,
        DateTime now)
    {
        if (times.Count == 0)
        {
            return [];
        }

        var (windowStart, windowEnd) = ResolveContinuousSessionWindow(gzTimeline, now);

        // spot24h 保留所有实际有数据的时间点，将窗口拉伸直至最新数据点
        if (string.Equals(gzTimeline, "spot24h", StringComparison.OrdinalIgnoreCase))
        {
            // The window ends at the later of the newest time and now. If the oldest point is more
            // than 24 hours earlier, the start moves back to it, so no point is clamped to ratio
            // 0. Times must be sorted oldest first.
            var pointMax = times[^1];
            windowEnd = pointMax > now ? pointMax : now;
            windowStart = windowEnd.AddHours(-24);
            var pointMin = times[0];
            if (pointMin < windowStart)
            {
                windowStart = pointMin;
            }
        }
        else if (UsesCfdDisplayHourWindow(gzTimeline))
        {
            // CFD 周期：起点取到完整小时，与刻度显示窗口一致。
            (windowStart, windowEnd) = ResolveContinuousDisplayWindow(gzTimeline, now);
        }

        // Worked through a weekday crypto window of 05:01 to 04:59 the next day: the display start
        // becomes 06:00 and the span 22 h 59 min. A 05:30 point clamps to 0, and a 17:30 point
        // maps to 11.5 ÷ 22.98 ≈ 0.50.
        return MapTimesToWallClockRatios(times, windowStart, windowEnd);
    }

    /// <summary>
    /// 连续型时轴的图表显示窗口：
    /// CFD 周期（黄金 / 原油 / 美股 / 亚盘 / 加密）把起点取到完整小时（向上对齐）；
    /// 港股、欧股与 spot24h 直接用 <see cref="ResolveContinuousSessionWindow"/> 原始窗口。
    /// </summary>
    /// <param name="gzTimeline">连续型 timeline（调用方应已校验 <see cref="IsContinuousTimeline"/>）。</param>
    /// <param name="anchor">当前墙钟时间。</param>
    public static (DateTime Start, DateTime End) ResolveContinuousDisplayWindow(string gzTimeline, DateTime anchor)
    {
        // Only the start moves; the end keeps its exact minute (04:55, 04:59, 05:55), which
        // BuildWholeHourSessionAxisTicks then shows as a final tick.
        var (windowStart, windowEnd) = ResolveContinuousSessionWindow(gzTimeline, anchor);
        if (!UsesCfdDisplayHourWindow(gzTimeline))
        {
            return (windowStart, windowEnd);
        }

        return (CeilToWholeHour(windowStart), windowEnd);
    }

    /// <summary>CFD 周期使用「完整小时」显示窗口；spot24h、港股、欧股保留原始起点。</summary>
    private static bool UsesCfdDisplayHourWindow(string gzTimeline)
    {
        // Gold, crypto, US, oil and Asia qualify.
        if (string.IsNullOrWhiteSpace(gzTimeline))
        {
            return false;
        }
        var timeline = gzTimeline.Trim();
        return IsContinuousTimeline(timeline)
               && !string.Equals(timeline, "spot24h", StringComparison.OrdinalIgnoreCase)
               && !string.Equals(timeline, "hk_session", StringComparison.OrdinalIgnoreCase)
               && !string.Equals(timeline, "eu_session", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// 连续型时轴刻度。
    /// </summary>
    /// <param name="gzTimeline">连续型 timeline（调用方应已校验 <see cref="IsContinuousTimeline"/>）。</param>
    /// <param name="now">刻度生成的墙钟锚点（一般为当前墙钟时间）。</param>
    /// <param name="theme">基金主题（港股 / 欧股按 theme 区分交易时段）。</param>
    public static IReadOnlyList<(double Ratio, string Text)> BuildContinuousSessionAxisTicks(string gzTimeline, DateTime now, string? theme = null)
    {
        // HK and European axes use fixed minute-of-day positions from their own ratio mappings and
        // ignore the session window. HK picks the cash-only axis for hk_hsmc.
        var timeline = gzTimeline?.Trim() ?? string.Empty;
        if (string.Equals(timeline, "hk_session", StringComparison.OrdinalIgnoreCase))
        {
            if (IsHkCashSessionTheme(theme))
            {
                return BuildHkCashSessionAxisTicks();
            }
            return BuildHkSessionAxisTicks(ResolveHkOvernightEndMinutes(theme, now));
        }
        if (string.Equals(timeline, "eu_session", StringComparison.OrdinalIgnoreCase))
        {
            return BuildEuSessionAxisTicks(ResolveEuDayStartMinutes(theme, now), ResolveEuOvernightEndMinutes(now));
        }
        // Everything else (gold, crypto, US, oil, Asia and unknown names) gets whole-hour ticks
        // over the resolved window; spot24h gets half-hour-aligned ticks.
        var (windowStart, windowEnd) = ResolveContinuousSessionWindow(timeline, now);
        if (string.Equals(timeline, "spot24h", StringComparison.OrdinalIgnoreCase))
        {
            return BuildSpot24hAxisTicks(windowStart, windowEnd);
        }
        return BuildCfdSessionAxisTicks(windowStart, windowEnd);
    }

    /// <summary>
    /// CFD 周期：起点为<b>整点</b>（如 06:00），刻度按会话长度每 3h / 4h / 6h 一档。
    /// </summary>
    private static IReadOnlyList<(double Ratio, string Text)> BuildCfdSessionAxisTicks(
        DateTime sessionStart,
        DateTime sessionEnd,
        int maxLabels = 6)
    {
        // Tick spacing follows the span from the rounded start. Up to 8 h steps every 3 h with at
        // most 3 labels; up to 16 h every 4 h with at most 5; longer spans every 6 h. A gold day
        // of 06:00–05:55 (23.9 h) yields 06:00, 12:00, 18:00, 00:00 and 05:55.
        var displayStart = CeilToWholeHour(sessionStart);
        var displayEnd = sessionEnd;
        var spanHours = (displayEnd - displayStart).TotalHours;
        int hourStep;
        int effectiveMax;
        if (spanHours <= 8d)
        {
            hourStep = 3;
            effectiveMax = Math.Min(maxLabels, 3);
        }
        else if (spanHours <= 16d)
        {
            hourStep = 4;
            effectiveMax = Math.Min(maxLabels, 5);
        }
        else
        {
            hourStep = 6;
            effectiveMax = maxLabels;
        }
        return BuildWholeHourSessionAxisTicks(displayStart, displayEnd, effectiveMax, hourStep);
    }

    /// <summary>
    /// CFD 整点会话刻度：<paramref name="displayStart"/> 必须为整点；按 <paramref name="hourStep"/> 取刻度，
    /// 末端非整点时保留真实结束时刻（如 05:55）。
    /// </summary>
    private static IReadOnlyList<(double Ratio, string Text)> BuildWholeHourSessionAxisTicks(
        DateTime displayStart,
        DateTime displayEnd,
        int maxLabels,
        int hourStep)
    {
        var candidates = new List<DateTime>();
        // Candidates step from the whole-hour start without passing the end. Example: a Sunday
        // crypto morning of 06:00–11:59 with 3-hour steps gives 06:00 and 09:00.
        for (var t = displayStart; t <= displayEnd; t = t.AddHours(hourStep))
        {
            candidates.Add(t);
        }

        // An end with a non-zero minute, such as 11:59, is appended so the axis labels the exact
        // close.
        if (displayEnd > displayStart && displayEnd.Minute != 0)
        {
            if (candidates.Count == 0 || candidates[^1] != displayEnd)
            {
                candidates.Add(displayEnd);
            }
        }

        return ToWallClockAxisTicks(candidates, displayStart, displayEnd, maxLabels);
    }

    private static DateTime CeilToWholeHour(DateTime time)
    {
        // Only exact hours stay unchanged; any minute, second or millisecond past the hour rounds
        // up. 05:01 becomes 06:00, and 06:00:00.001 becomes 07:00. The DateTime kind is preserved.
        if (time.Minute == 0 && time.Second == 0 && time.Millisecond == 0)
        {
            return time;
        }
        return
            new DateTime(time.Year, time.Month, time.Day, time.Hour, 0, 0, time.Kind)
                .AddHours(1);
    }

    private static IReadOnlyList<(double Ratio, string Text)> BuildSpot24hAxisTicks(
        DateTime windowStart,
        DateTime windowEnd,
        int maxLabels = 6)
    {
        // The exact window start is always the first candidate. It is followed by hourly ticks
        // from the next half or whole hour, then the exact end if it differs from the last tick.
        // Start 10:17 gives 10:17, 10:30, 11:30 … 09:30, 10:17: 26 candidates that
        // ToWallClockAxisTicks thins to six.
        var candidates = new List<DateTime> { windowStart };
        for (var t = CeilToHalfHour(windowStart); t < windowEnd; t = t.AddHours(1))
        {
            candidates.Add(t);
        }
        if (windowEnd > windowStart && candidates[^1] != windowEnd)
        {
            candidates.Add(windowEnd);
        }

        return ToWallClockAxisTicks(candidates, windowStart, windowEnd, maxLabels);
    }

    private static DateTime CeilToHalfHour(DateTime time)
    {
        var minute = time.Minute;
        // Times already on :00 or :30 stay put. Minutes below 30 move to :30 of the same hour; 30
        // and above move to the next whole hour. So 10:17 → 10:30, 10:45 → 11:00 and 10:30:05 →
        // 11:00.
        if ((minute == 0 || minute == 30) && time.Second == 0 && time.Millisecond == 0)
        {
            return time;
        }
        var next = minute < 30 ? 30 : 0;
        var candidate = new DateTime(time.Year, time.Month, time.Day, time.Hour, next, 0, time.Kind);
        return next == 0 ? candidate.AddHours(1) : candidate;
    }

    private static IReadOnlyList<(double Ratio, string Text)> ToWallClockAxisTicks(
        IReadOnlyList<DateTime> candidateTimes,
        DateTime windowStart,
        DateTime windowEnd,
        int maxLabels)
    {
        // Candidates outside the window are dropped and duplicates removed before the count is
        // compared with maxLabels.
        var ticks = candidateTimes
            .Where(t => t >= windowStart && t <= windowEnd)
            .Distinct()
            .OrderBy(t => t)
            .ToList();
        if (ticks.Count > maxLabels)
        {
            ticks = SubsampleWallClockTicks(ticks, windowStart, windowEnd, maxLabels);
        }

        // The span is floored at one second to avoid dividing by zero when start equals end, and
        // ratios are clamped to 0–1. Spans of 48 h or less always get HH:mm labels; longer spans
        // use BuildAxisLabel's date formats.
        var spanSeconds = Math.Max(1, (windowEnd - windowStart).TotalSeconds);
        var spanHours = Math.Abs((windowEnd - windowStart).TotalHours);
        var useShortLabels = spanHours <= 48;
        var list = new List<(double Ratio, string Text)>(ticks.Count);
        foreach (var t in ticks)
        {
            var ratio = Math.Clamp((t - windowStart).TotalSeconds / spanSeconds, 0, 1);
            var label = useShortLabels
                ? t.ToString("HH:mm", CultureInfo.InvariantCulture)
                : BuildAxisLabel(t, windowStart, windowEnd);
            list.Add((ratio, label));
        }

        return list;
    }

    private static List<DateTime> SubsampleWallClockTicks(
        IReadOnlyList<DateTime> ticks,
        DateTime windowStart,
        DateTime windowEnd,
        int maxLabels)
    {
        if (ticks.Count <= maxLabels)
        {
            return ticks.ToList();
        }

        // The first and last ticks are always kept. Middle ticks are ordered with whole-hour times
        // first, then by time, so sampling prefers on-the-hour labels.
        var result = new List<DateTime> { ticks[0] };
        var hourTicks = ticks
            .Skip(1)
            .Take(ticks.Count - 2)
            .OrderByDescending(t => t.Minute == 0)
            .ThenBy(t => t)
            .ToList();
        // Middle slots number maxLabels − 2, and the step is the middle count divided by the
        // slots, rounded up. Picking stops once one slot is left for the last tick. In the spot24h
        // example all 24 middle ticks are on :30, so the step is 27/4 = 6 and the picks are 10:30,
        // 16:30, 22:30 and 04:30.
        var remainingSlots = Math.Max(0, maxLabels - 2);
        for (var i = 0; i < hourTicks.Count && result.Count < maxLabels - 1; i++)
        {
            var step = Math.Max(1, (hourTicks.Count + remainingSlots - 1) / remainingSlots);
            if (i % step == 0)
            {
                result.Add(hourTicks[i]);
            }
        }

        result.Add(ticks[^1]);
        // Sorting again restores time order, because hour ticks were picked ahead of half-hour
        // ones.
        return result.Distinct().OrderBy(t => t).ToList();
    }

    /// <summary>按窗口起止把时间映射为 0~1 比例；窗口倒置时改用首末时间点。</summary>
    private static IReadOnlyList<double> MapTimesToWallClockRatios(
        IReadOnlyList<DateTime> times,
        DateTime windowStart,
        DateTime windowEnd)
    {
        // An inverted window falls back to the first and last times. This needs a non-empty list
        // sorted by time; the caller returns early on empty input.
        if (windowStart > windowEnd)
        {
            windowStart = times[0];
            windowEnd = times[^1];
        }

        // Each time becomes its offset from start divided by the span, clamped to 0–1. Points
        // before the start collect at 0 and points after the end at 1.
        var spanSeconds = Math.Max(1, (windowEnd - windowStart).TotalSeconds);
        var result = new double[times.Count];
        for (var i = 0; i < times.Count; i++)
        {
            var offsetSeconds = (times[i] - windowStart).TotalSeconds;
            result[i] = Math.Clamp(offsetSeconds / spanSeconds, 0, 1);
        }

        return result;
    }

    /// <summary>
    /// 众数基线毛刺：剔除净值恰为全窗口众数基线、而前后两点同侧偏离基线 ≥ <paramref name="neighborMinDelta"/> 的孤立点。
    /// </summary>
    public static List<FundGuZhiTrendPoint> DespikeOilAsiaBaselineNeedles(
        IReadOnlyList<FundGuZhiTrendPoint> ordered,
        double neighborMinDelta = 0.0005)
    {
        // With fewer than three points, no interior point has two neighbours to judge.
        if (ordered.Count < 3)
        {
            return ordered.ToList();
        }

        // The baseline is the most frequent NAV at four decimals. An interior point is dropped
        // only if it sits on that baseline within 1e-9 and both neighbours lie on the same side of
        // it, each at least neighborMinDelta away. Example: baseline 1.2345 with prev 1.2400 and
        // next 1.2410 removes the middle 1.2345. The first and last points are always kept.
        var baseline = ResolveModalNav(ordered);
        var result = new List<FundGuZhiTrendPoint>(ordered.Count) { ordered[0] };
        for (var i = 1; i < ordered.Count - 1; i++)
        {
            var prev = ordered[i - 1];
            var cur = ordered[i];
            var next = ordered[i + 1];
            var atBaseline = Math.Abs(cur.EstimatedNav - baseline) < 1e-9;
            var neighborsAway =
                Math.Abs(prev.EstimatedNav - baseline) >= neighborMinDelta &&
                Math.Abs(next.EstimatedNav - baseline) >= neighborMinDelta;
            // The product of the two offsets is positive only when both neighbours are above, or
            // both below, the baseline.
            var signFlip = (prev.EstimatedNav - baseline) * (next.EstimatedNav - baseline) > 0;
            if (atBaseline && neighborsAway && signFlip)
            {
                continue;
            }
            result.Add(cur);
        }
        result.Add(ordered[^1]);
        return result.Count >= 2 ? result : ordered.ToList();
    }

    /// <summary>取净值出现频次最高的值作基线；频次并列取小值。</summary>
    private static double ResolveModalNav(IReadOnlyList<FundGuZhiTrendPoint> ordered)
    {
        var freq = new Dictionary<long, int>();
        var sum = new Dictionary<long, double>();
        foreach (var p in ordered)
        {
            // Values are bucketed at four decimals, rounding halves away from zero: 1.23456 → key
            // 12346. The highest count wins, ties go to the smaller key, and the baseline is the
            // mean of the raw values in that bucket, not the rounded key.
            var key = (long)Math.Round(p.EstimatedNav * 10_000d, MidpointRounding.AwayFromZero);
            freq[key] = freq.TryGetValue(key, out var c) ? c + 1 : 1;
            sum[key] = sum.TryGetValue(key, out var s) ? s + p.EstimatedNav : p.EstimatedNav;
        }
        var bestKey = freq.OrderByDescending(kv => kv.Value).ThenBy(kv => kv.Key).First().Key;
        return sum[bestKey] / freq[bestKey];
    }

    /// <summary>
    /// 剔除横轴末端「平坦连续相同值」，只保留该平段的第一个点。
    /// </summary>
    public static List<FundGuZhiTrendPoint> TrimTrailingFlatCarry(
        IReadOnlyList<FundGuZhiTrendPoint> ordered)
    {
        // Two or fewer points are returned unchanged.
        if (ordered.Count <= 2)
        {
            return ordered.ToList();
        }

        var end = ordered[^1];
        var carry = end.EstimatedNav;
        var cut = ordered.Count - 1;
        // Walks back while the previous value equals the last within 1e-9, stopping at index 1 so
        // at least two points remain. Values 1.0, 1.1, 1.2, 1.2, 1.2 give cut 2 and keep 1.0, 1.1,
        // 1.2. An all-flat series keeps its first two points.
        while (cut > 1 && Math.Abs(ordered[cut - 1].EstimatedNav - carry) < 1e-9)
        {
            cut--;
        }

        if (cut == ordered.Count - 1)
        {
            return ordered.ToList();
        }
        return ordered.Take(cut + 1).ToList();
    }

    /// <summary>同一时刻多条数据：保留最后一条，横轴不出现重复时刻。</summary>
    public static List<FundGuZhiTrendPoint> DedupByExactTimeKeepLast(
        IReadOnlyList<FundGuZhiTrendPoint> ordered)
    {
        if (ordered.Count == 0)
        {
            return [];
        }

        // Relies on time-sorted input so that equal times are adjacent. The later entry replaces
        // the earlier one in place and keeps its position.
        var result = new List<FundGuZhiTrendPoint>(ordered.Count);
        foreach (var p in ordered)
        {
            if (result.Count > 0 && result[^1].Time == p.Time)
            {
                result[^1] = p;
                continue;
            }
            result.Add(p);
        }

        return result;
    }

    /// <summary>只保留 5 分钟整点；保留后不足 2 点时原样返回。</summary>
    public static List<FundGuZhiTrendPoint> FilterToFiveMinuteGrid(
        IReadOnlyList<FundGuZhiTrendPoint> ordered)
    {
        if (ordered.Count == 0)
        {
            return [];
        }

        var result = new List<FundGuZhiTrendPoint>(ordered.Count);
        foreach (var p in ordered)
        {
            // Only the minute is checked, so 10:05:30 passes and 10:07 does not. If fewer than two
            // points survive, the unfiltered list is returned instead.
            if (p.Time.Minute % 5 == 0)
            {
                result.Add(p);
            }
        }

        return result.Count >= 2 ? result : ordered.ToList();
    }

    /// <summary>
    /// 剔除与上一保留点时刻相同且净值相同的重复点。
    /// </summary>
    public static List<FundGuZhiTrendPoint> DedupConsecutivePoints(
        IReadOnlyList<FundGuZhiTrendPoint> ordered)
    {
        var result = new List<FundGuZhiTrendPoint>(ordered.Count);
        foreach (var p in ordered)
        {
            // A point is skipped only when both its time and its NAV (within 1e-9) match the last
            // kept point; the same time with a different NAV is kept.
            if (result.Count > 0)
            {
                var prev = result[^1];
                if (prev.Time == p.Time && Math.Abs(prev.EstimatedNav - p.EstimatedNav) < 1e-9)
                {
                    continue;
                }
            }
            result.Add(p);
        }

        return result;
    }

    /// <summary>A 股场内分时：按自然日分组，优先当日盘中会话，其次最近的稠密交易日；
    /// 都没有时取点数最多（并列取较新）的一日。</summary>
    public static List<FundGuZhiTrendPoint> FilterToLatestCalendarDay(
        IReadOnlyList<FundGuZhiTrendPoint> ordered,
        DateTime now)
    {
        if (ordered.Count == 0)
        {
            return [.. ordered];
        }

        var todayLocal = now.Date;
        // Points are grouped by calendar date, newest day first, and each group is sorted by time.
        var sessions = ordered.GroupBy(p => p.Time.Date)
            .OrderByDescending(g => g.Key)
            .Select(g => g.OrderBy(p => p.Time).ToList())
            .ToList();
        // Walking from newest to oldest, a day wins at once in two cases: it is today with at
        // least two points while the A-share session is live, or it is dense by
        // IsDenseAshareIntradayDay. So a thin today outside trading hours yields to yesterday's
        // full session.
        foreach (var session in sessions)
        {
            if (session[0].Time.Date == todayLocal && session.Count >= 2 && IsLiveAshareIntradaySession(now))
            {
                return session;
            }
            if (IsDenseAshareIntradayDay(session))
            {
                return session;
            }
        }

        // If no day qualifies, the day with the most points is used, with ties going to the one
        // whose last point is later.
        return sessions
            .OrderByDescending(d => d.Count)
            .ThenByDescending(d => d[^1].Time)
            .First();
    }

    /// <summary>当前是否处于 A 股工作日盘中（09:15～15:05）。</summary>
    public static bool IsLiveAshareIntradaySession(DateTime clock)
    {
        // Only Saturday and Sunday count as closed here.
        if (clock.DayOfWeek is DayOfWeek.Saturday or DayOfWeek.Sunday)
        {
            return false;
        }

        // The range is 555 to 905 minutes, both inclusive, that is 09:15 through 15:05.
        var minuteOfDay = clock.Hour * 60 + clock.Minute;
        return minuteOfDay >= 9 * 60 + 15 && minuteOfDay <= 15 * 60 + 5;
    }

    /// <summary>是否足以展示交易分时（点数足够或首末跨度不少于 2 小时）。</summary>
    public static bool IsDenseAshareIntradayDay(IReadOnlyList<FundGuZhiTrendPoint> dayPoints)
    {
        if (dayPoints.Count >= MinAshareIntradayPoints)
        {
            return true;
        }

        // The span check needs two points and reads the first and last entries, so dayPoints must
        // be sorted by time.
        if (dayPoints.Count < 2)
        {
            return false;
        }

        return dayPoints[^1].Time - dayPoints[0].Time >= MinAshareIntradaySpan;
    }

    /// <summary>连续型时轴：当前处于会话窗口内，而最新点早于窗口起点或落后墙钟超过阈值时视为缓存过期。</summary>
    public static bool IsStaleContinuousGuZhiCache(
        FundDetailGuZhiTrendChartData? chart,
        DateTime now,
        TimeSpan? staleAfter = null)
    {
        // A missing chart, fewer than two points, or a non-continuous timeline never counts as
        // stale here.
        if (chart is null || chart.Times.Count < 2)
        {
            return false;
        }

        if (!IsContinuousTimeline(chart.GzTimeline))
        {
            return false;
        }

        // The default limit is 20 minutes, and staleness is judged only while now lies inside the
        // current session window. Example: gold window Tuesday 06:00–Wednesday 05:55 with now at
        // Tuesday 10:00. A last point at 09:30 is 30 minutes old and stale. A last point from
        // Monday night precedes the window and is stale at once.
        var stale = staleAfter ?? TimeSpan.FromMinutes(20);
        var (windowStart, windowEnd) = ResolveContinuousSessionWindow(chart.GzTimeline, now);
        if (now < windowStart || now > windowEnd)
        {
            return false;
        }

        // The last time is taken as the newest point.
        var pointMax = chart.Times[^1];
        if (pointMax < windowStart)
        {
            return true;
        }

        return now - pointMax > stale;
    }

    /// <summary>非连续型（A 股分时）缓存是否稀疏过期：相邻点最大间隔 ≥ 120 分钟，
    /// 或点数不足且间隔 ≥ 60 分钟，或非盘中且点数不足。</summary>
    public static bool IsStaleSparseAshareIntradayCache(
        FundDetailGuZhiTrendChartData? chart,
        DateTime now)
    {
        if (chart is null || chart.Times.Count < 2)
        {
            return false;
        }

        if (IsContinuousTimeline(chart.GzTimeline))
        {
            return false;
        }

        // Gaps are rounded to whole minutes, and the largest drives the checks below. Example: 20
        // points with one 75-minute gap are stale by the second rule. 40 points with the same gap
        // are not stale unless the gap reaches 120.
        var maxGapMinutes = 0;
        for (var i = 1; i < chart.Times.Count; i++)
        {
            var gapMinutes = (int)Math.Round((chart.Times[i] - chart.Times[i - 1]).TotalMinutes);
            if (gapMinutes > maxGapMinutes)
            {
                maxGapMinutes = gapMinutes;
            }
        }

        if (maxGapMinutes >= 120)
        {
            return true;
        }

        // 仅当全日样本明显偏少时计过期。
        if (chart.Times.Count < MinAshareIntradayPoints && maxGapMinutes >= 60)
        {
            return true;
        }

        // Outside the live weekday session, a chart with fewer than MinAshareIntradayPoints points
        // is stale as well.
        return !IsLiveAshareIntradaySession(now) && chart.Times.Count < MinAshareIntradayPoints;
    }

    /// <summary>港股夜盘结束分钟数：hk_hscei 为 01:00，其余 03:00；周五 17:15 起至周六夜盘结束提前 5 分钟。</summary>
    public static int ResolveHkOvernightEndMinutes(string? theme, DateTime now)
    {
        // 60 and 180 minutes are 01:00 and 03:00; the shortened ends 55 and 175 are 00:55 and
        // 02:55. The short end applies from Friday 17:15 until Saturday passes that minute, so
        // Saturday 02:00 for a non-hscei theme still gets 175.
        var isCnhHscei = string.Equals(theme?.Trim(), "hk_hscei", StringComparison.OrdinalIgnoreCase);
        var weekdayEnd = isCnhHscei ? 60 : 180;
        var sundayEnd = isCnhHscei ? 55 : 175;
        var fridayNightStartMinutes = 17 * 60 + 15;
        if (now.DayOfWeek == DayOfWeek.Friday &&
            now.Hour * 60 + now.Minute >= fridayNightStartMinutes)
        {
            return sundayEnd;
        }

        if (now.DayOfWeek == DayOfWeek.Saturday && now.Hour * 60 + now.Minute <= sundayEnd)
        {
            return sundayEnd;
        }

        return weekdayEnd;
    }

    public static bool IsInHkSessionMinutes(int totalMinutes, int overnightEnd)
    {
        // Minutes outside 0–1439 are rejected. The accepted segments are 00:00 to overnightEnd,
        // 09:15–12:00, 13:00–16:30 and 17:15–23:55, each inclusive, so 23:56–23:59 fall outside.
        if (totalMinutes is < 0 or > (23 * 60 + 59))
        {
            return false;
        }

        if (totalMinutes <= overnightEnd)
        {
            return true;
        }

        if (totalMinutes is >= (9 * 60 + 15) and <= (12 * 60))
        {
            return true;
        }

        if (totalMinutes is >= (13 * 60) and <= (16 * 60 + 30))
        {
            return true;
        }

        // 17:15 起夜盘。
        if (totalMinutes is >= (17 * 60 + 15) and <= (23 * 60 + 55))
        {
            return true;
        }

        return false;
    }

    public static int HkSessionSortKey(int totalMinutes, int weekdayOvernightEnd)
    {
        // Keys place the four segments in separate bands. Overnight minutes keep their value (at
        // most 180 here); morning starts at 200 (200–365), afternoon at 400 (400–610) and evening
        // at 800 (800–1200). Anything else gets a key above every band, so it sorts last and maps
        // to ratio 1.
        if (totalMinutes <= weekdayOvernightEnd)
        {
            return totalMinutes;
        }

        if (totalMinutes is >= (9 * 60 + 15) and <= (12 * 60))
        {
            return 200 + (totalMinutes - (9 * 60 + 15));
        }

        if (totalMinutes is >= (13 * 60) and <= (16 * 60 + 30))
        {
            return 400 + (totalMinutes - (13 * 60));
        }

        if (totalMinutes is >= (17 * 60 + 15) and <= (23 * 60 + 55))
        {
            return 800 + (totalMinutes - (17 * 60 + 15));
        }

        return 536_870_911;
    }

    public static double ResolveHkSessionRatio(DateTime time, int overnightEnd)
    {
        var minutes = time.Hour * 60 + time.Minute;
        // The floor of 55 keeps a short overnight band. For the ends resolved in this class (55,
        // 60, 175, 180) it returns overnightEnd unchanged.
        var weekdayEnd = Math.Max(overnightEnd, 55);
        var key = HkSessionSortKey(minutes, weekdayEnd);
        // Out-of-session times snap to the nearest preceding segment end, so such points sit on a
        // segment edge. Lunch snaps to 12:00, 16:31–17:14 to 16:30, the pre-market gap to the
        // overnight end, and 23:56–23:59 to 23:55.
        if (!IsInHkSessionMinutes(minutes, overnightEnd))
        {
            if (minutes is > (12 * 60) and < (13 * 60))
            {
                key = HkSessionSortKey(12 * 60, weekdayEnd);
            }
            else if (minutes is > (16 * 60 + 30) and < (17 * 60 + 15))
            {
                key = HkSessionSortKey(16 * 60 + 30, weekdayEnd);
            }
            else if (minutes > overnightEnd && minutes < 9 * 60 + 15)
            {
                key = HkSessionSortKey(overnightEnd, weekdayEnd);
            }
            else
            {
                key = HkSessionSortKey(23 * 60 + 55, weekdayEnd);
            }
        }

        return MapHkSortKeyToRatio(key, weekdayEnd);
    }

    private static double MapHkSortKeyToRatio(int sortKey, int weekdayOvernightEnd)
    {
        // The raw position counts minutes through the segments laid end to end, with each gap
        // between segments collapsed to a single step. With an overnight end of 180 the total is
        // 181 + 166 + 211 + 401 = 959, divided by 958. That gives 03:00 → 0.188, 09:15 → 0.189,
        // 12:00 → 0.361, 13:00 → 0.362, 16:30 → 0.581, 17:15 → 0.582 and 23:55 → 1.
        var nightEarlyLen = weekdayOvernightEnd + 1;
        const int morningLen = 12 * 60 - (9 * 60 + 15) + 1; // 166
        const int afternoonLen = 16 * 60 + 30 - (13 * 60) + 1; // 211
        const int nightLateLen = 23 * 60 + 55 - (17 * 60 + 15) + 1; // 401
        var total = nightEarlyLen + morningLen + afternoonLen + nightLateLen;
        double raw;
        if (sortKey <= weekdayOvernightEnd)
        {
            raw = sortKey;
        }
        else if (sortKey < 400)
        {
            raw = nightEarlyLen + Math.Max(0, sortKey - 200);
        }
        else if (sortKey < 800)
        {
            raw = nightEarlyLen + morningLen + Math.Max(0, sortKey - 400);
        }
        else
        {
            raw = nightEarlyLen + morningLen + afternoonLen + Math.Max(0, sortKey - 800);
        }

        return Math.Clamp(raw / Math.Max(1, total - 1), 0, 1);
    }

    /// <summary>港股场内分时时轴比例（夜盘尾段 → 上午 → 下午 → 夜盘，缺口压缩）。</summary>
    public static IReadOnlyList<double> BuildHkSessionXRatios(IReadOnlyList<DateTime> times, int overnightEnd)
    {
        // Each time maps on its own through ResolveHkSessionRatio; the date part is ignored.
        if (times.Count == 0)
        {
            return [];
        }

        var result = new double[times.Count];
        for (var i = 0; i < times.Count; i++)
        {
            result[i] = ResolveHkSessionRatio(times[i], overnightEnd);
        }

        return result;
    }

    /// <summary>港股场内分时刻度；夜盘结束刻度跟随夜间结束点（如 02:55 / 03:00）。</summary>
    public static IReadOnlyList<(double Ratio, string Text)> BuildHkSessionAxisTicks(int overnightEnd)
    {
        // Ticks mark segment boundaries, ordered by sort key. Because gaps are collapsed to one
        // step, 03:00 and 09:15 sit at 0.188 and 0.189, and 16:30 and 17:15 at 0.581 and 0.582,
        // for an end of 180. Distinct drops the duplicate when overnightEnd is 0.
        var weekdayEnd = Math.Max(overnightEnd, 55);
        var nightEndLabel = $"{overnightEnd / 60:D2}:{overnightEnd % 60:D2}";
        var rawMinutes = new List<int>
        {
            0,                     // 夜盘尾段开始
            overnightEnd,          // 夜盘结束，如 02:55 / 03:00
            9 * 60 + 15,           // 港股自然日开市
            13 * 60,               // 午后恢复交易
            16 * 60 + 30,          // 港股自然日收盘
            17 * 60 + 15           // 夜盘开始
        };
        var points = new List<(double Ratio, string Text)>(rawMinutes.Distinct().Count());
        foreach (var m in rawMinutes.Distinct().OrderBy(x => HkSessionSortKey(x, weekdayEnd)))
        {
            // The overnight-end label uses the passed minutes, e.g. 175 → 02:55.
            var label = m == overnightEnd && m != 0 ? nightEndLabel : $"{m / 60:D2}:{m % 60:D2}";
            var ratio = MapHkSortKeyToRatio(HkSessionSortKey(m, weekdayEnd), weekdayEnd);
            points.Add((ratio, label));
        }

        return points;
    }

    /// <summary>港股现金盘场内分时（仅日间交易时段）。</summary>
    public static bool IsHkCashSessionTheme(string? theme)
        => string.Equals(theme?.Trim(), "hk_hsmc", StringComparison.OrdinalIgnoreCase);

    /// <summary>09:30–12:00 / 13:00–16:00 的窗口包含。</summary>
    public static bool IsInHkCashSessionMinutes(int totalMinutes)
        => (totalMinutes >= 9 * 60 + 30 && totalMinutes <= 12 * 60)
           || (totalMinutes >= 13 * 60 && totalMinutes <= 16 * 60);

    // 港股现金盘：上午 150 分钟 + 下午 180 分钟，午休压缩，按 330 分钟总轴映射到 [0, 1]。
    public static double ResolveHkCashSessionRatio(DateTime time)
    {
        // Worked values: before 09:30 → 0; 09:30 → 0; 12:00 and the whole lunch break → 150/330 ≈
        // 0.455; 14:30 → 240/330 ≈ 0.727; 16:00 and later → 1.
        var total = time.Hour * 60 + time.Minute;
        const int halfSegmentMinutes = 150;      // 09:30–12:00
        const int afternoonMinutes = 180;        // 13:00–16:00
        const int totalTradingMinutes = halfSegmentMinutes + afternoonMinutes;
        if (total < 9 * 60 + 30) // 09:30
        {
            return 0d;
        }
        if (total <= 12 * 60)  // 12:00
        {
            return Math.Clamp((double)(total - (9 * 60 + 30)) / totalTradingMinutes, 0d, 1d);
        }
        if (total < 13 * 60)    // 12:00–13:00 午休
        {
            return Math.Clamp((double)halfSegmentMinutes / totalTradingMinutes, 0d, 1d);
        }
        if (total <= 16 * 60)    // 13:00–16:00
        {
            return Math.Clamp((double)(halfSegmentMinutes + (total - 13 * 60)) / totalTradingMinutes, 0d, 1d);
        }
        return 1d;               // 16:00 之后
    }

    public static IReadOnlyList<double> BuildHkCashSessionXRatios(IReadOnlyList<DateTime> times)
    {
        if (times.Count == 0)
        {
            return [];
        }
        var result = new double[times.Count];
        for (var i = 0; i < times.Count; i++)
        {
            result[i] = ResolveHkCashSessionRatio(times[i]);
        }
        return result;
    }

    public static IReadOnlyList<(double Ratio, string Text)> BuildHkCashSessionAxisTicks()
    {
        // Minutes of day paired with their labels. DateTime.Today only supplies a date so each
        // minute can become a DateTime for the ratio lookup; the date does not change the result.
        var defs = new[]
        {
            (570, "09:30"),
            (720, "12:00"),
            (780, "13:00"),
            (870, "14:30"),
            (960, "16:00")
        };
        var points = new List<(double Ratio, string Text)>(defs.Length);
        foreach (var (totalMinutes, label) in defs)
        {
            var t = DateTime.Today.AddMinutes(totalMinutes);
            points.Add((ResolveHkCashSessionRatio(t), label));
        }
        return points;
    }

    /// <summary>欧洲场内分时起点：默认 08:00；DAX / STOXX 08:15；CAC40 14:00；FTSE 周一 08:05。</summary>
    public static int ResolveEuDayStartMinutes(string? theme, DateTime now)
    {
        // Theme keys are trimmed and compared without case, and unknown or null themes open at
        // 08:00. Only the FTSE open depends on the weekday, moving on Mondays.
        if (string.Equals(theme?.Trim(), "fr_cac", StringComparison.OrdinalIgnoreCase))
        {
            return 14 * 60; // 14:00
        }

        if (string.Equals(theme?.Trim(), "de_dax", StringComparison.OrdinalIgnoreCase) ||
            string.Equals(theme?.Trim(), "eu_stoxx", StringComparison.OrdinalIgnoreCase))
        {
            return 8 * 60 + 15;
        }

        if (string.Equals(theme?.Trim(), "uk_ftse", StringComparison.OrdinalIgnoreCase))
        {
            return now.DayOfWeek == DayOfWeek.Monday ? 8 * 60 + 5 : 8 * 60;
        }

        return 8 * 60;
    }

    /// <summary>欧股次日夜盘结束分钟数：平日 03:59；周五 08:00 起至周六为 03:55。</summary>
    public static int ResolveEuOvernightEndMinutes(DateTime now)
    {
        // The normal overnight end is 239 (03:59). From Friday 08:00 through Saturday 03:55 it
        // shortens to 235 (03:55).
        var fridayNightStartMinutes = 8 * 60;
        if (now.DayOfWeek == DayOfWeek.Friday &&
            now.Hour * 60 + now.Minute >= fridayNightStartMinutes)
        {
            return 3 * 60 + 55;
        }

        if (now.DayOfWeek == DayOfWeek.Saturday && now.Hour * 60 + now.Minute <= 3 * 60 + 55)
        {
            return 3 * 60 + 55;
        }

        return 3 * 60 + 59;
    }

    public static bool IsInEuSessionMinutes(int totalMinutes, int dayStart, int overnightEnd)
    {
        // The session wraps midnight: a minute is inside if it is at or after the day start, or at
        // or before the overnight end. With 14:00 and 03:59, 15:00 and 02:00 are inside while
        // 10:00 is not.
        if (totalMinutes >= dayStart)
        {
            return true;
        }

        if (totalMinutes <= overnightEnd)
        {
            return true;
        }

        return false;
    }

    public static int EuSessionSortKey(int totalMinutes, int dayStart)
    {
        // Minutes from the day start onward keep their value. Minutes up to 03:59 get 1440 added
        // so they sort after the evening. Minutes in between get a key above both.
        if (totalMinutes >= dayStart)
        {
            return totalMinutes;
        }

        if (totalMinutes <= 3 * 60 + 59)
        {
            return totalMinutes + 24 * 60;
        }

        return 536_870_911;
    }

    public static double ResolveEuSessionRatio(DateTime time, int dayStart, int overnightEnd)
    {
        var minutes = time.Hour * 60 + time.Minute;
        // A minute in the gap before the day start moves to the overnight end, which places it at
        // the right edge of the axis.
        if (!IsInEuSessionMinutes(minutes, dayStart, overnightEnd) && minutes < dayStart && minutes > overnightEnd)
        {
            minutes = overnightEnd;
        }

        var key = EuSessionSortKey(minutes, dayStart);
        // The day part runs from dayStart through 23:55 and the overnight part from 00:00 to
        // overnightEnd. With 08:00 and 03:59 the total is 956 + 240 = 1196 over a divisor of 1195.
        // That gives 08:00 → 0, 12:00 → 240/1195 ≈ 0.20, 00:00 → 956/1195 ≈ 0.80 and 03:59 → 1.
        var morningLen = 23 * 60 + 55 - dayStart + 1;
        var nightEarlyLen = overnightEnd + 1;
        var total = morningLen + nightEarlyLen;
        double raw;
        if (key >= dayStart && key < 24 * 60)
        {
            raw = key - dayStart;
        }
        else
        {
            raw = morningLen + Math.Max(0, key - (24 * 60));
        }

        return Math.Clamp(raw / Math.Max(1, total - 1), 0, 1);
    }

    public static IReadOnlyList<double> BuildEuSessionXRatios(IReadOnlyList<DateTime> times, int dayStart)
    {
        if (times.Count == 0)
        {
            return [];
        }

        // The overnight end is fixed at 03:59 for every call of this method.
        var overnightEnd = 3 * 60 + 59;
        var result = new double[times.Count];
        for (var i = 0; i < times.Count; i++)
        {
            result[i] = ResolveEuSessionRatio(times[i], dayStart, overnightEnd);
        }

        return result;
    }

    public static IReadOnlyList<(double Ratio, string Text)> BuildEuSessionAxisTicks(int dayStart, int overnightEnd)
    {
        var dayStartLabel = $"{dayStart / 60:D2}:{dayStart % 60:D2}";
        var nightEndLabel = $"{overnightEnd / 60:D2}:{overnightEnd % 60:D2}";
        // Candidate tick minutes are the open, 12:00, 18:00, 23:55, midnight and the overnight
        // end. They are de-duplicated and ordered by EuSessionSortKey, so the post-midnight ticks
        // follow 23:55. DateTime.Today only carries each minute into the ratio lookup.
        var rawMinutes = new List<int> { dayStart, 12 * 60, 18 * 60, 23 * 60 + 55, 0, overnightEnd };
        var points = new List<(double Ratio, string Text)>();
        foreach (var m in rawMinutes.Distinct().OrderBy(x => EuSessionSortKey(x, dayStart)))
        {
            // The open and overnight-end labels are formatted from the passed minutes, e.g. 495 →
            // 08:15 and 235 → 03:55.
            var label = m == dayStart ? dayStartLabel : m == overnightEnd ? nightEndLabel : $"{m / 60:D2}:{m % 60:D2}";
            var ratio = ResolveEuSessionRatio(DateTime.Today.AddMinutes(m % (24 * 60)), dayStart, overnightEnd);
            if (m <= overnightEnd)
            {
                ratio = ResolveEuSessionRatio(DateTime.Today.AddMinutes(m), dayStart, overnightEnd);
            }

            points.Add((ratio, label));
        }

        return points;
    }

    /// <summary>
    /// A 股场内 09:30–15:00 时轴（午间 11:30–13:00 压缩），供折线 X 与刻度共用。
    /// </summary>
    public static IReadOnlyList<double> BuildAshareSessionXRatios(IReadOnlyList<DateTime> times)
    {
        if (times.Count == 0)
        {
            return [];
        }

        var result = new double[times.Count];
        for (var i = 0; i < times.Count; i++)
        {
            result[i] = ResolveAshareSessionRatio(times[i]);
        }

        return result;
    }

    public static double ResolveAshareSessionRatio(DateTime time)
    {
        // The index chart mapper is tried first with an HHmm key, e.g. 10:05 → 1005. The
        // minute-based fallback below applies only when the mapper declines.
        if (IndexMarketChartMapper.TryMinuteKeyToSessionIndex(
                time.Hour * 100 + time.Minute,
                out var sessionIndex))
        {
            return IndexMarketChartMapper.SessionIndexToRatio(sessionIndex);
        }

        var minuteOfDay = time.Hour * 60 + time.Minute;
        // Fallback rules: before 09:30 → 0; after 15:00 → 1; the lunch gap takes the mapper's
        // ratio for session index 120; other minutes spread linearly over 330 minutes from 09:30.
        if (minuteOfDay < 9 * 60 + 30)
        {
            return 0d;
        }

        if (minuteOfDay > 15 * 60)
        {
            return 1d;
        }

        if (minuteOfDay > 11 * 60 + 30 && minuteOfDay < 13 * 60)
        {
            return IndexMarketChartMapper.SessionIndexToRatio(120);
        }

        return Math.Clamp((minuteOfDay - (9 * 60 + 30)) / 330d, 0, 1);
    }

    /// <summary>
    /// A 股场内分时刻度（复用指数分时刻度）。
    /// </summary>
    public static IReadOnlyList<(double Ratio, string Text)> BuildAshareSessionAxisTicks()
    {
        // An empty minute list and null options are passed to the index axis presenter. Each
        // returned tick's RatioFromTopOrLeft and text are copied into the tuple form the other
        // axis builders use.
        var ticks = IndexMarketAxisPresenter.BuildMinuteTimeTicks(
            Array.Empty<int>(),
            null,
            null,
            null,
            null);

        var points = new List<(double Ratio, string Text)>(ticks.Count);
        foreach (var tick in ticks)
        {
            points.Add((tick.RatioFromTopOrLeft, tick.Text));
        }

        return points;
    }

    /// <summary>横轴标签：48h 内为 HH:mm，400 天内为日期，更长为年月。</summary>
    public static string BuildAxisLabel(DateTime time, DateTime rangeStart, DateTime rangeEnd)
    {
        // Up to 48 hours → HH:mm; over 400 days → yyyy-MM; in between → yyyy-MM-dd. Spans are
        // taken as absolute values, so a reversed range is labelled the same way.
        if (Math.Abs((rangeEnd - rangeStart).TotalHours) <= 48d)
        {
            return time.ToString("HH:mm", CultureInfo.InvariantCulture);
        }

        if (!(Math.Abs((rangeEnd - rangeStart).TotalDays) <= 400d))
        {
            return time.ToString("yyyy-MM", CultureInfo.InvariantCulture);
        }

        return time.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    }

    /// <summary>是否为连续型 timeline。</summary>
    public static bool IsContinuousTimeline(string? gzTimeline)
    {
        // Null or whitespace is never continuous; other values are trimmed before the
        // case-insensitive lookup.
        return !string.IsNullOrWhiteSpace(gzTimeline) &&
               ContinuousTimelines.Contains(gzTimeline.Trim());
    }

    /// <summary>解析连续型 timeline：优先 DB <c>{GzTimeline}</c>，否则按 theme 映射。</summary>
    public static string ResolveContinuousTimeline(string? theme, string? gzTimeline)
    {
        // A stored timeline wins only if it names a continuous timeline; otherwise the theme
        // mapping applies. An unmapped theme yields an empty string, which TryBuild treats as the
        // A-share path. Example: a blank stored value with theme hk_hsi resolves to hk_session.
        var fromDb = gzTimeline?.Trim() ?? string.Empty;
        if (IsContinuousTimeline(fromDb))
        {
            return fromDb;
        }

        var themeKey = theme?.Trim() ?? string.Empty;
        return RelativeThemeTimeline.TryGetValue(themeKey, out var mapped) ? mapped : string.Empty;
    }

    /// <summary>连续型 timeline DB 优先，否则按 theme 映射判断。</summary>
    public static bool IsContinuousSeries(string? theme, string? gzTimeline)
    {
        return IsContinuousTimeline(ResolveContinuousTimeline(theme, gzTimeline));
    }

    /// <summary>相对净值走势应拉取的服务端近几天数据。</summary>
    public static int ResolveFetchDays(string? theme, string? gzTimeline)
    {
        // Continuous series fetch ContinuousSessionDays (2) days of data; all others fetch
        // DefaultDays (3).
        return IsContinuousSeries(theme, gzTimeline) ? ContinuousSessionDays : DefaultDays;
    }

    /// <summary>构建今日相对涨跌图数据（仅估值走势）。</summary>
    public static FundDetailGuZhiTrendChartData? TryBuild(FundGuZhiTrendSeries? series, DateTime now)
    {
        // Drawing a line takes at least two points. Each filter below can shrink the list, so the
        // count is checked again after each one.
        if (series?.Points is null || series.Points.Count < 2)
        {
            return null;
        }

        // Non-positive NAVs are discarded, and the rest are sorted by time, which the later
        // first/last and adjacency logic relies on.
        var ordered = series.Points
            .Where(p => p.EstimatedNav > 0)
            .OrderBy(p => p.Time)
            .ToList();
        if (ordered.Count < 2)
        {
            return null;
        }

        var theme = series.Theme?.Trim() ?? string.Empty;
        // The resolved timeline, not the raw stored one, selects the filters and ratio mapping,
        // and it is the value stored in the result.
        var resolvedTimeline = ResolveContinuousTimeline(theme, series.GzTimeline);
        var isContinuous = IsContinuousTimeline(resolvedTimeline);
        if (isContinuous)
        {
            ordered = FilterToContinuousWindow(ordered, resolvedTimeline, now, theme);
            if (ordered.Count < 2)
            {
                return null;
            }
        }
        else
        {
            ordered = FilterToLatestCalendarDay(ordered, now);
            if (ordered.Count < 2)
            {
                return null;
            }
        }

        // Exact-time duplicates collapse after windowing and before gridding, so the despiker's
        // modal baseline and neighbour checks see one point per timestamp. Only oil and Asia
        // series are snapped to the five-minute grid.
        ordered = DedupByExactTimeKeepLast(ordered);
        // 油价 / 亚盘：对齐 5 分钟网格并剔除众数基线毛刺。
        if (isContinuous && (string.Equals(resolvedTimeline, "oil_session", StringComparison.OrdinalIgnoreCase)
                             || string.Equals(resolvedTimeline, "asia_session", StringComparison.OrdinalIgnoreCase)))
        {
            ordered = FilterToFiveMinuteGrid(ordered);
            ordered = DespikeOilAsiaBaselineNeedles(ordered);
        }
        if (isContinuous)
        {
            // Only continuous series have their flat tail trimmed; A-share charts keep their
            // trailing points.
            ordered = TrimTrailingFlatCarry(ordered);
        }

        if (ordered.Count < 2)
        {
            return null;
        }

        // Values, times and change percentages are built as parallel lists with one entry per
        // surviving point, so an index refers to the same point in each.
        var values = new List<double>(ordered.Count);
        var times = new List<DateTime>(ordered.Count);
        var changePctValues = new List<double?>(ordered.Count);
        foreach (var p in ordered)
        {
            values.Add(p.EstimatedNav);
            times.Add(p.Time);
            changePctValues.Add(p.EstimatedChangePct);
        }

        IReadOnlyList<double> xRatios;
        if (isContinuous)
        {
            // HK uses the compressed segment axis, or the cash-session axis for hk_hsmc. European
            // series use the wrapped evening-to-overnight axis. A-share series below use the
            // day-session axis with lunch compressed.
            if (string.Equals(resolvedTimeline, "hk_session", StringComparison.OrdinalIgnoreCase))
            {
                xRatios = IsHkCashSessionTheme(theme)
                    ? BuildHkCashSessionXRatios(times)
                    : BuildHkSessionXRatios(times, ResolveHkOvernightEndMinutes(theme, now));
            }
            else if (string.Equals(resolvedTimeline, "eu_session", StringComparison.OrdinalIgnoreCase))
            {
                xRatios = BuildEuSessionXRatios(times, ResolveEuDayStartMinutes(theme, now));
            }
            else
            {
                // 其他连续型按墙钟比例。
                xRatios = BuildWallClockXRatios(times, resolvedTimeline, now);
            }
        }
        else
        {
            xRatios = BuildAshareSessionXRatios(times);
        }

        return new FundDetailGuZhiTrendChartData(
            values,
            times,
            changePctValues,
            theme,
            resolvedTimeline,
            xRatios);
    }
    /// <summary>连续型估值说明：基准名 + 时轴口径。</summary>
    public static string? BuildSpotNote(string? theme, string? gzTimeline)
    {
        // Benchmark text comes from the theme map, and a theme absent from that map yields null.
        // The exception is a blank theme with a continuous timeline, which gets a generic peer
        // benchmark for that timeline.
        var themeKey = theme?.Trim() ?? string.Empty;
        var timeline = ResolveContinuousTimeline(themeKey, gzTimeline);
        if (!RelativeThemeBenchmark.TryGetValue(themeKey, out var benchmark))
        {
            if (string.IsNullOrWhiteSpace(themeKey) && IsContinuousTimeline(timeline))
            {
                benchmark = timeline.ToLowerInvariant() switch
                {
                    "gold_session" => FundDetailGuZhiTrendCopyPresenter.SpotGold,
                    "crypto_session" => FundDetailGuZhiTrendCopyPresenter.PeerCryptoSpot,
                    "spot24h" => FundDetailGuZhiTrendCopyPresenter.PeerIntlSpotOverseas,
                    "us_session" => FundDetailGuZhiTrendCopyPresenter.PeerUsOverseas,
                    "hk_session" => FundDetailGuZhiTrendCopyPresenter.PeerHk,
                    "asia_session" => FundDetailGuZhiTrendCopyPresenter.PeerAsiaOverseas,
                    "eu_session" => FundDetailGuZhiTrendCopyPresenter.PeerEuropeOverseas,
                    _ => FundDetailGuZhiTrendCopyPresenter.PeerOverseas
                };
            }
            else
            {
                return null;
            }
        }

        // Without a continuous timeline, the theme's mapped timeline is used, or spot24h if there
        // is none. Theme commodity_soymeal has a benchmark but no timeline entry, so its note uses
        // the near-24h axis text.
        if (string.IsNullOrWhiteSpace(timeline))
        {
            timeline = RelativeThemeTimeline.TryGetValue(themeKey, out var mappedTimeline)
                ? mappedTimeline
                : "spot24h";
        }

        var axisText = ResolveRelativeSessionAxisText(timeline, themeKey);

        return FundDetailGuZhiTrendCopyPresenter.FormatValuationNote(benchmark, axisText);
    }

    private static string ResolveRelativeSessionAxisText(string timeline, string? theme = null)
    {
        // hk_session has three texts: the cash-session text for hk_hsmc, a separate segmented text
        // for hk_hscei, and a default segmented text for other HK themes. Names not listed get the
        // generic overseas text.
        return timeline.ToLowerInvariant() switch
        {
            "gold_session" => FundDetailGuZhiTrendCopyPresenter.AxisGoldContinuous,
            "crypto_session" => FundDetailGuZhiTrendCopyPresenter.AxisCryptoCfdContinuous,
            "spot24h" => FundDetailGuZhiTrendCopyPresenter.AxisNear24h,
            "us_session" => FundDetailGuZhiTrendCopyPresenter.AxisUsCfdContinuous,
            "hk_session" => IsHkCashSessionTheme(theme)
                ? FundDetailGuZhiTrendCopyPresenter.AxisHkSpotDay
                : string.Equals(theme?.Trim(), "hk_hscei", StringComparison.OrdinalIgnoreCase)
                    ? FundDetailGuZhiTrendCopyPresenter.AxisHkChinahSegmented
                    : FundDetailGuZhiTrendCopyPresenter.AxisHk50CfdSegmented,
            "asia_session" => FundDetailGuZhiTrendCopyPresenter.AxisAsiaCfdContinuous,
            "oil_session" => FundDetailGuZhiTrendCopyPresenter.AxisOilSpotCfd,
            "eu_session" => FundDetailGuZhiTrendCopyPresenter.AxisEuropeCfdSegmented,
            _ => FundDetailGuZhiTrendCopyPresenter.AxisOverseasSpotContinuous
        };
    }

    public static string FormatChartValueLabel(double displayValue, bool percentMode)
    {
        // Percent mode expects a fraction, so 0.0123 → 1.23%. Otherwise the value prints with four
        // decimals, e.g. 1.2345. Invariant culture keeps the dot as the decimal separator.
        if (percentMode)
        {
            return (displayValue * 100d).ToString("0.00", CultureInfo.InvariantCulture) + "%";
        }

        return displayValue.ToString("0.0000", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// 标签放置：优先紧跟十字线右侧并留出净空；靠近绘图区右缘时按指针方向贴边或挂到竖线左侧。
    /// </summary>
    public static GuZhiChartTagPlacement ResolveChartTagPlacement(
        double plotLeft,
        double plotTop,
        double plotWidth,
        double plotHeight,
        double anchorY,
        double tagWidth,
        double tagHeight,
        double? crosshairX = null,
        double? pointerX = null)
    {
        // Width and height are floored at 1. The tag is centred on anchorY, then clamped between
        // the plot top and bottom, or pinned to the top if it is taller than the plot.
        var safeWidth = Math.Max(1, plotWidth);
        var safeHeight = Math.Max(1, plotHeight);
        var clampedY = Math.Clamp(
            anchorY - tagHeight * 0.5,
            plotTop,
            Math.Max(plotTop, plotTop + safeHeight - tagHeight));

        double tagX;
        if (crosshairX is null)
        {
            // Without a crosshair the tag is right-aligned against the plot's right edge, less
            // ChartTagEdgePadding.
            tagX = Math.Max(plotLeft, plotLeft + safeWidth - tagWidth - ChartTagEdgePadding);
        }
        else
        {
            // With a crosshair the tag starts ChartTagCrosshairGap to its right. If that crosses
            // the right edge, a pointer at or right of the crosshair (1 px tolerance), or none at
            // all, pins the tag to the rightmost slot. A pointer to the left flips the tag to the
            // crosshair's left. Example: plot 0–300, tag 60 wide, crosshair 260 gives maxLeft 238
            // and desired 264, which overflows. The tag x is then 238, or 196 with the pointer at
            // 200.
            var clipRight = plotLeft + safeWidth;
            var maxLeft = Math.Max(plotLeft, clipRight - tagWidth - ChartTagEdgePadding);
            var desired = crosshairX.Value + ChartTagCrosshairGap;
            var pointerRight = pointerX is null || pointerX.Value >= crosshairX.Value - 1;
            if (desired + tagWidth > clipRight - ChartTagEdgePadding)
            {
                desired = pointerRight
                    ? Math.Min(desired, maxLeft)
                    : crosshairX.Value - tagWidth - ChartTagCrosshairGap;
            }

            tagX = Math.Clamp(desired, plotLeft, maxLeft);
        }

        return new GuZhiChartTagPlacement(tagX, clampedY);
    }

    /// <summary>根据当前悬停点，拼出「具体时刻」（净值+估值变化%）或「具体涨跌幅」（百分比模式）文案。</summary>
    public static string BuildHoverLabel(
        int index,
        IReadOnlyList<DateTime> times,
        IReadOnlyList<double> navValues,
        IReadOnlyList<double?> changePctValues,
        bool percentMode,
        double percentBenchmark,
        bool includeNav = true)
    {
        // An index outside the NAV list gives the empty placeholder text. A missing time falls
        // back to today's date, and a missing change percentage leaves the suffix empty.
        if (index < 0 || index >= navValues.Count)
        {
            return FundDetailGuZhiTrendCopyPresenter.EmptyText;
        }

        var time = index < times.Count ? times[index] : DateTime.Today;
        var nav = navValues[index];
        // Percent mode shows only the change from percentBenchmark, computed by the chart
        // renderer's ToPercentRatio; the change suffix is not used there.
        if (percentMode)
        {
            var ratio = MfcFundTrendChartRenderer.ToPercentRatio(nav, percentBenchmark);
            return FundDetailGuZhiTrendCopyPresenter.FormatCrosshairPercent(time, ratio);
        }

        var changeSuffix = string.Empty;
        if (index < changePctValues.Count && changePctValues[index] is { } changePct)
        {
            changeSuffix = FundDetailGuZhiTrendCopyPresenter.FormatChangePctSuffix(changePct);
        }

        // Without the NAV, the label is the time alone or the time followed by the suffix.
        if (!includeNav)
        {
            return string.IsNullOrEmpty(changeSuffix)
                ? FundDetailGuZhiTrendCopyPresenter.FormatCrosshairTime(time)
                : FundDetailGuZhiTrendCopyPresenter.FormatCrosshairTimeWithSuffix(time, changeSuffix);
        }

        return FundDetailGuZhiTrendCopyPresenter.FormatCrosshairNav(time, nav, changeSuffix);
    }

    public static string BuildLoadFailureStatus(string? fundCode) =>
        FundDetailGuZhiTrendCopyPresenter.FormatStatusLoadFailed(fundCode);

    public static string BuildNoDataStatus(string? fundCode) =>
        FundDetailGuZhiTrendCopyPresenter.FormatStatusNoData(fundCode);

    public static string BuildLoadedStatus(string? fundCode, int pointCount) =>
        FundDetailGuZhiTrendCopyPresenter.FormatStatusLoaded(fundCode, pointCount);

    /// <summary>估值时间是否足够新鲜；超过阈值（默认 30 分钟）不再属于“最新分时”。</summary>
    public static bool IsGuZhiTrendLive(DateTime lastPointTime, DateTime now, TimeSpan? freshness = null)
    {
        // A negative limit means never live. A last point up to one minute after now still counts;
        // later ones do not. Example: now 10:00 and last 09:45 is 15 minutes old, which is live
        // under the 30-minute default; last 09:20 is not.
        var limit = freshness ?? LiveFreshness;
        if (limit < TimeSpan.Zero)
        {
            return false;
        }

        var age = now - lastPointTime;
        if (age < TimeSpan.FromMinutes(-1))
        {
            return false;
        }

        return age <= limit;
    }

    /// <summary>把 ratio 映射到横轴比例<b>最近</b>的可见点索引。</summary>
    public static int MapRatioToLocalIndex(
        IReadOnlyList<double> visibleRatios,
        double ratio)
    {
        // Empty input returns 0. Ratios outside 0–1 are clamped before the search.
        if (visibleRatios.Count == 0)
        {
            return 0;
        }
        var clampedRatio = Math.Clamp(ratio, 0, 1);

        // A linear scan keeps the first smallest distance, so ties go to the earlier index: ratios
        // 0, 0.4, 0.6 with 0.5 return 1. The ratios need not be sorted.
        var bestIndex = 0;
        var bestDelta = Math.Abs(visibleRatios[0] - clampedRatio);
        for (var i = 1; i < visibleRatios.Count; i++)
        {
            var delta = Math.Abs(visibleRatios[i] - clampedRatio);
            if (delta < bestDelta)
            {
                bestDelta = delta;
                bestIndex = i;
            }
        }

        return bestIndex;
    }
}
