/*
 * Turns daily bars and intraday minute series into OHLC bars. Daily bars roll up into ISO-week or
 * calendar-month groups, and minute points roll up into buckets counted either on the
 * trading-session clock or on wall-clock minutes. Volume series that may be cumulative are first
 * turned into per-point increments, and LooksLikePerBarVolumes decides when a series already looks
 * incremental; ResolveSessionTotals sums those increments. Each minute aggregator carries a
 * running PrevClose, so each bar after the first takes the previous bar's close. Every member is
 * static, and the class keeps no state between calls.
 */
using System.Globalization;
using System;

namespace Mivarel.Presentation;

/// <summary>
/// K 线聚合（与 indexMarketOhlcAggregator.ts 对齐）。
/// 单位：日线/周线/月线为直接按日历聚合（不依赖 Timeline）；
/// 分钟线 bucketMinutes 为交易时钟分钟；continuous 按墙钟自然分钟。
/// </summary>
public static class IndexMarketOhlcAggregator
{
    /// <summary>
    /// 用上一根 Close 补全缺失的 PrevClose（须在聚合前对全量日线/分钟线调用，避免周月线用前收盘计算涨跌幅）。
    /// </summary>
    public static IReadOnlyList<IndexMarketOhlcBar> FillMissingPrevClose(IReadOnlyList<IndexMarketOhlcBar> bars)
    {
        // A null input returns an empty array, and an empty list is returned unchanged.
        if (bars is null || bars.Count == 0)
            return bars ?? Array.Empty<IndexMarketOhlcBar>();

        var result = new IndexMarketOhlcBar[bars.Count];
        var prevClose = 0d;
        var filled = false;
        for (var i = 0; i < bars.Count; i++)
        {
            var bar = bars[i];
            // A bar's own positive PrevClose wins; otherwise the last positive Close seen earlier
            // is used. For example, closes 10 and 11 with PrevClose 0 on the second bar give that
            // bar PrevClose 10, while the first bar stays at 0 because nothing precedes it.
            var pc = bar.PrevClose > 0 ? bar.PrevClose : prevClose;
            if (pc > 0 && pc != bar.PrevClose)
            {
                result[i] = bar with { PrevClose = pc };
                filled = true;
            }
            else
            {
                result[i] = bar;
            }

            // A Close of zero or less is not carried forward, so it never becomes the next bar's
            // PrevClose.
            if (bar.Close > 0)
                prevClose = bar.Close;
        }

        // When no bar changed, the caller gets the same input instance back rather than a copy.
        return filled ? result : bars;
    }

    public static IReadOnlyList<IndexMarketOhlcBar> AggregateWeekly(IReadOnlyList<IndexMarketOhlcBar> daily)
    {
        if (daily.Count == 0)
            return Array.Empty<IndexMarketOhlcBar>();

        var result = new List<IndexMarketOhlcBar>();
        IndexMarketOhlcBar? current = null;
        var currentWeek = -1;
        var currentYear = -1;

        foreach (var bar in daily)
        {
            // A bar whose date cannot be parsed is dropped; it neither starts nor extends a group.
            if (!TryParseTradeDate(bar.TradeDate, out var date))
                continue;

            // Groups use the ISO week-year, not the calendar Year, so the days of a week that
            // spans the new year share one key. Grouping works on consecutive runs only, so input
            // out of date order splits a week into several bars.
            var year = ISOWeek.GetYear(date);
            var week = ISOWeek.GetWeekOfYear(date);
            if (current is null || year != currentYear || week != currentWeek)
            {
                if (current is not null)
                    result.Add(current);

                currentYear = year;
                currentWeek = week;
                // The group's first day supplies Open and PrevClose. MergeBar later replaces
                // TradeDate, so a finished bar carries the date of its last day.
                current = bar with { TradeDate = bar.TradeDate };
            }
            else
            {
                current = MergeBar(current, bar, bar.TradeDate);
            }
        }

        if (current is not null)
            result.Add(current);

        return result;
    }

    public static IReadOnlyList<IndexMarketOhlcBar> AggregateMonthly(IReadOnlyList<IndexMarketOhlcBar> daily)
    {
        if (daily.Count == 0)
            return Array.Empty<IndexMarketOhlcBar>();

        var result = new List<IndexMarketOhlcBar>();
        IndexMarketOhlcBar? current = null;
        var currentMonth = -1;
        var currentYear = -1;

        foreach (var bar in daily)
        {
            if (!TryParseTradeDate(bar.TradeDate, out var date))
                continue;

            // Uses the same consecutive-run grouping as the weekly method, keyed on calendar year
            // and month.
            if (current is null || date.Year != currentYear || date.Month != currentMonth)
            {
                if (current is not null)
                    result.Add(current);

                currentYear = date.Year;
                currentMonth = date.Month;
                current = bar with { TradeDate = bar.TradeDate };
            }
            else
            {
                current = MergeBar(current, bar, bar.TradeDate);
            }
        }

        if (current is not null)
            result.Add(current);

        return result;
    }

    /// <summary>按交易时钟分钟聚合（码头兼容）。</summary>
    public static IReadOnlyList<IndexMarketOhlcBar> AggregateMinuteK(
        string tradeDay,
        IReadOnlyList<double> prices,
        IReadOnlyList<int> minuteKeys,
        IReadOnlyList<double> volumes,
        IReadOnlyList<double> amounts,
        double? prevClose,
        int bucketMinutes)
    {
        if (bucketMinutes <= 0 || prices.Count == 0)
            return Array.Empty<IndexMarketOhlcBar>();

        // Only the overlap of prices and minuteKeys is walked. Volumes and amounts may be shorter
        // than that overlap.
        var count = Math.Min(prices.Count, minuteKeys.Count);
        if (count <= 0)
            return Array.Empty<IndexMarketOhlcBar>();

        // Volumes are treated as one cumulative series here. Each point gets its rise over the
        // previous value, and a drop counts as a restart in which the raw value is the delta.
        var volumeDeltas = ToVolumeDeltas(volumes, count);
        var result = new List<IndexMarketOhlcBar>();
        var bucketStartKey = -1;
        var open = 0d;
        var high = 0d;
        var low = 0d;
        var close = 0d;
        var barPrevClose = prevClose ?? 0d;
        var volumeSum = 0d;
        var amountSum = 0d;
        var label = tradeDay;

        // Emits the open bucket and chains its close into the next bar's PrevClose. A
        // bucketStartKey of -1 means no bucket is open, so the final call does nothing when every
        // point was skipped.
        void Flush()
        {
            if (bucketStartKey < 0)
                return;

            result.Add(new IndexMarketOhlcBar(
                label,
                open,
                high,
                low,
                close,
                barPrevClose,
                volumeSum,
                amountSum));
            barPrevClose = close;
            bucketStartKey = -1;
        }

        for (var i = 0; i < count; i++)
        {
            // Points whose minute key has no session index are skipped, so minutes outside the
            // session never open a bucket.
            if (!IndexMarketChartMapper.TryMinuteKeyToSessionIndex(minuteKeys[i], out var idx))
                continue;

            // For example, with bucketMinutes 5, session indices 0–4 form bucket 0 and index 7
            // falls in bucket 1. Points are not sorted, so a key that returns to an earlier bucket
            // opens a separate bar.
            var bucket = idx / bucketMinutes;
            if (bucketStartKey < 0 || bucket != bucketStartKey)
            {
                Flush();
                bucketStartKey = bucket;
                open = high = low = close = prices[i];
                volumeSum = volumeDeltas[i];
                // Amounts are summed as given, with no conversion from cumulative values to
                // increments.
                amountSum = amounts.Count > i ? amounts[i] : 0d;
                label = $"{tradeDay} {FormatBucketLabel(idx, bucketMinutes)}";
            }
            else
            {
                var p = prices[i];
                high = Math.Max(high, p);
                low = Math.Min(low, p);
                close = p;
                volumeSum += volumeDeltas[i];
                if (amounts.Count > i)
                    amountSum += amounts[i];
            }
        }

        Flush();
        return result;
    }

    /// <summary>按墙钟自然分钟聚合（trends / ticks 连续模式，配合小时桶任意自然分钟粒度）。</summary>
    public static IReadOnlyList<IndexMarketOhlcBar> AggregateMinuteKContinuous(
        string timeline,
        string fallbackTradeDay,
        IReadOnlyList<double> prices,
        IReadOnlyList<int> minuteKeys,
        IReadOnlyList<double> volumes,
        IReadOnlyList<double> amounts,
        IReadOnlyList<string>? tradeDates,
        double? prevClose,
        int bucketMinutes,
        DateTime? now = null,
        IReadOnlyList<double>? opens = null,
        IReadOnlyList<double>? highs = null,
        IReadOnlyList<double>? lows = null)
    {
        // Unlike AggregateMinuteK, points are placed on real timestamps, sorted, and bucketed by
        // wall-clock minutes, so a series spanning several trade days yields bars labeled with the
        // full date and time.
        if (bucketMinutes <= 0 || prices.Count == 0 || minuteKeys.Count == 0)
            return Array.Empty<IndexMarketOhlcBar>();

        var count = Math.Min(prices.Count, minuteKeys.Count);
        if (count <= 0)
            return Array.Empty<IndexMarketOhlcBar>();

        // now is passed on to TryComposeSessionDateTime; when it is omitted, the local
        // DateTime.Now is used.
        var wallNow = now ?? DateTime.Now;
        var volumeDeltas = ToVolumeDeltas(volumes, count);
        var timesAndValues = new List<(DateTime At, double Open, double High, double Low, double Close, double Volume, double Amount)>(count);
        for (var i = 0; i < count; i++)
        {
            // The trade day is resolved per point. The session-aware composition is tried first
            // and the plain date-plus-minute composition second, and a point that fails both is
            // dropped.
            var tradeDay = IndexMarketSessionTimeline.ResolveBarTradeDate(tradeDates, i, fallbackTradeDay);
            if (!IndexMarketSessionTimeline.TryComposeSessionDateTime(tradeDay, minuteKeys[i], timeline, wallNow, out var at)
                && !IndexMarketSessionTimeline.TryComposeDateTime(tradeDay, minuteKeys[i], out at))
                continue;

            var pointClose = prices[i];
            // A missing or non-positive open, high or low falls back to the close.
            var pointOpen = ResolveMinuteOhlcComponent(opens, i, pointClose);
            var pointHigh = ResolveMinuteOhlcComponent(highs, i, pointClose);
            var pointLow = ResolveMinuteOhlcComponent(lows, i, pointClose);
            // High is raised to at least max(open, close). Low is lowered to min(open, close) when
            // it is non-positive or above that value. For example, open 10, close 12, high 11 and
            // low 0 give high 12 and low 10.
            if (pointHigh < Math.Max(pointOpen, pointClose))
                pointHigh = Math.Max(pointOpen, pointClose);
            if (pointLow <= 0 || pointLow > Math.Min(pointOpen, pointClose))
                pointLow = Math.Min(pointOpen, pointClose);
            timesAndValues.Add((
                At: at,
                Open: pointOpen,
                High: pointHigh,
                Low: pointLow,
                Close: pointClose,
                Volume: volumeDeltas[i],
                Amount: amounts.Count > i ? amounts[i] : 0d));
        }

        if (timesAndValues.Count == 0)
            return Array.Empty<IndexMarketOhlcBar>();

        // Sorting lets points that arrive out of order merge into the right bucket. List.Sort is
        // not stable, so points with equal timestamps may end up in any order, and that order
        // decides which one supplies Open and Close.
        timesAndValues.Sort((a, b) => a.At.CompareTo(b.At));

        DateTime? bucketStart = null;
        var result = new List<IndexMarketOhlcBar>();
        var open = 0d;
        var high = 0d;
        var low = 0d;
        var close = 0d;
        var barPrevClose = prevClose ?? 0d;
        var volumeSum = 0d;
        var amountSum = 0d;

        void Flush()
        {
            if (bucketStart is null)
                return;

            var start = bucketStart.Value;
            // The bar is labeled with the bucket's start minute, not with the time of any point
            // inside it.
            var key = $"{start:yyyy-MM-dd HH:mm}";
            result.Add(new IndexMarketOhlcBar(
                key,
                open,
                high,
                low,
                close,
                barPrevClose,
                volumeSum,
                amountSum));
            // As in the session-clock aggregator, the close of each emitted bar becomes the next
            // bar's PrevClose.
            barPrevClose = close;
            bucketStart = null;
        }

        foreach (var (at, barOpen, barHigh, barLow, barClose, barVolume, barAmount) in timesAndValues)
        {
            var minute = AlignWallClockBucket(at, bucketMinutes);
            if (bucketStart is null || minute != bucketStart.Value)
            {
                Flush();
                bucketStart = minute;
                open = barOpen;
                high = barHigh;
                low = barLow;
                close = barClose;
                volumeSum = barVolume;
                amountSum = barAmount;
            }
            else
            {
                high = Math.Max(high, barHigh);
                low = Math.Min(low, barLow);
                close = barClose;
                volumeSum += barVolume;
                amountSum += barAmount;
            }
        }

        Flush();
        return result;
    }

    private static double ResolveMinuteOhlcComponent(IReadOnlyList<double>? values, int index, double fallback)
    {
        if (values is null || index < 0 || index >= values.Count)
            return fallback;
        var value = values[index];
        return value > 0 ? value : fallback;
    }

    /// <summary>墙钟时间对齐到自然分钟桶起始（1=任意自然分钟；5 = 10:35 / 10:40…）。</summary>
    public static DateTime AlignWallClockBucket(DateTime time, int bucketMinutes)
    {
        // A bucket size of 1 or less, including zero and negatives, only truncates seconds and
        // sub-seconds; this also avoids a modulo by zero.
        if (bucketMinutes <= 1)
            return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, 0);

        // Buckets are aligned from midnight of the same day. For example, 10:37 with a size of 5
        // is minute 637, minus 2 gives 635, which is 10:35; with a size of 60 it becomes 10:00.
        var minutes = time.Hour * 60 + time.Minute;
        var aligned = minutes - minutes % bucketMinutes;
        return time.Date.AddMinutes(aligned);
    }

    public static IReadOnlyList<IndexMarketOhlcBar> BuildIntradayBars(
        string tradeDay,
        IReadOnlyList<double> prices,
        IReadOnlyList<int> minuteKeys,
        IReadOnlyList<double> volumes,
        IReadOnlyList<double> amounts,
        double? prevClose)
    {
        // Produces one flat bar per point: open, high, low and close all equal the price, and each
        // bar's PrevClose is the previous point's price, starting from prevClose.
        var count = Math.Min(prices.Count, minuteKeys.Count);
        if (count <= 0)
            return Array.Empty<IndexMarketOhlcBar>();

        // If volumes is empty or short, this returns a shorter list, and entries it lacks below
        // read as 0.
        var volumeDeltas = NormalizeToPerBarVolumes(volumes, count, minuteKeys);
        var result = new List<IndexMarketOhlcBar>(count);
        var barPrevClose = prevClose ?? 0d;
        for (var i = 0; i < count; i++)
        {
            var p = prices[i];
            result.Add(new IndexMarketOhlcBar(
                $"{tradeDay} {IndexMarketChartMapper.FormatMinuteKey(minuteKeys[i])}",
                p,
                p,
                p,
                p,
                barPrevClose,
                volumeDeltas.Count > i ? volumeDeltas[i] : 0d,
                amounts.Count > i ? amounts[i] : 0d));
            barPrevClose = p;
        }

        return result;
    }

    private static IndexMarketOhlcBar MergeBar(
        IndexMarketOhlcBar current,
        IndexMarketOhlcBar next,
        string tradeDate)
    {
        // Open and PrevClose stay from the group's first bar. High and Low widen, Close takes the
        // newest bar, and Volume and Amount add up.
        return current with
        {
            TradeDate = tradeDate,
            High = Math.Max(current.High, next.High),
            Low = Math.Min(current.Low, next.Low),
            Close = next.Close,
            Volume = current.Volume + next.Volume,
            Amount = current.Amount + next.Amount
        };
    }

    private static bool TryParseTradeDate(string tradeDate, out DateTime date)
    {
        // The general invariant-culture parse is tried first, and the exact format list is used
        // only when that parse fails.
        if (DateTime.TryParse(tradeDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            return true;

        return DateTime.TryParseExact(
            tradeDate,
            ["yyyy-MM-dd", "yyyyMMdd"],
            CultureInfo.InvariantCulture,
            DateTimeStyles.None,
            out date);
    }

    /// <summary>
    /// 将日内成交量序列对齐为「每根 K 增量」（与 hsCostDayVolumeSemantics / replayMinuteVolumeViewport 同源）。
    /// </summary>
    public static IReadOnlyList<double> NormalizeToPerBarVolumes(
        IReadOnlyList<double>? volumes,
        int count,
        IReadOnlyList<int>? minuteKeys = null)
    {
        // Empty input returns an empty list rather than count zeros, so callers must bound their
        // index by the returned length.
        if (volumes is null || volumes.Count == 0 || count <= 0)
            return Array.Empty<double>();

        var n = Math.Min(count, volumes.Count);
        // When there are enough minute keys, the series is always differenced as cumulative per
        // session, and the per-bar check is skipped.
        if (minuteKeys is not null && minuteKeys.Count >= n)
            return ToSessionAwareVolumeDeltas(volumes, n, minuteKeys);

        // Without keys, a series that mostly falls is taken as already per-bar, and non-finite or
        // non-positive entries are set to 0. Otherwise the series is differenced as one cumulative
        // run.
        if (LooksLikePerBarVolumes(volumes, n))
        {
            var perBar = new double[n];
            for (var i = 0; i < n; i++)
            {
                var v = volumes[i];
                perBar[i] = double.IsFinite(v) && v > 0 ? v : 0;
            }

            return perBar;
        }

        return ToVolumeDeltas(volumes, n);
    }

    public static bool LooksLikePerBarVolumes(IReadOnlyList<double>? volumes, int count)
    {
        // Drops between neighbours are taken as the sign of a per-bar series. The series qualifies
        // when there are at least two comparable finite pairs and at least half of them fall by
        // more than 0.001. For example, 5, 3, 4, 2 has 3 pairs and 2 drops, and 2×2 ≥ 3 gives
        // true; 1, 2, 3 gives false.
        if (volumes is null || count < 3)
            return false;

        var limit = Math.Min(count, volumes.Count);
        var comparable = 0;
        var decreasing = 0;
        for (var i = 1; i < limit; i++)
        {
            var prev = volumes[i - 1];
            var curr = volumes[i];
            if (double.IsFinite(prev) && double.IsFinite(curr))
            {
                comparable++;
                if (curr + 0.001 < prev)
                    decreasing++;
            }
        }

        return comparable >= 2 && decreasing > 0 && decreasing * 2 >= comparable;
    }

    private static IReadOnlyList<double> ToSessionAwareVolumeDeltas(
        IReadOnlyList<double> cumulative,
        int count,
        IReadOnlyList<int> minuteKeys)
    {
        var deltas = new double[count];
        var prevCum = 0d;
        var prevMinute = 0;
        for (var i = 0; i < count; i++)
        {
            var curMinute = minuteKeys[i];
            // The running base resets at the first point and whenever the keys jump between
            // morning (≤1130) and afternoon (≥1300). For example, cumulative 100 and 150 at keys
            // 1129 and 1130, then 40 at 1300, give 100, 50 and 40.
            if (i == 0 || CrossesAshareSessionBoundary(prevMinute, curMinute))
                prevCum = 0d;

            // A missing or non-finite value repeats the base, which gives a delta of 0.
            var curRaw = i < cumulative.Count && double.IsFinite(cumulative[i])
                ? cumulative[i]
                : prevCum;
            var delta = curRaw - prevCum;
            // A drop inside a session counts as a counter restart, and the raw value itself
            // becomes the delta.
            if (delta < 0)
            {
                delta = curRaw;
                prevCum = curRaw;
            }
            else
            {
                prevCum = curRaw;
            }

            deltas[i] = Math.Max(0d, delta);
            prevMinute = curMinute;
        }

        return deltas;
    }

    private static bool CrossesAshareSessionBoundary(int prevKey, int curKey)
    {
        // A previous key of zero or less is never a crossing. Keys from 1131 to 1259 count as
        // neither morning nor afternoon, so moving into or out of that range does not reset the
        // base.
        if (prevKey <= 0)
            return false;

        var prevMorning = prevKey <= 1130;
        var curAfternoon = curKey >= 1300;
        var prevAfternoon = prevKey >= 1300;
        var curMorning = curKey <= 1130;
        return (prevMorning && curAfternoon) || (prevAfternoon && curMorning);
    }

    private static IReadOnlyList<double> ToVolumeDeltas(IReadOnlyList<double>? cumulative, int count)
    {
        if (count <= 0)
            return Array.Empty<double>();

        // Null or empty input gives count zeros, so callers can index every point.
        if (cumulative is null || cumulative.Count == 0)
            return new double[count];

        var deltas = new double[count];
        var prev = 0d;
        for (var i = 0; i < count; i++)
        {
            // Uses the same differencing as the session-aware version, but with one base for the
            // whole series. For example, 100, 150, 30 gives 100, 50, 30.
            var curRaw = i < cumulative.Count && double.IsFinite(cumulative[i])
                ? cumulative[i]
                : prev;
            var delta = curRaw - prev;
            if (delta < 0)
            {
                delta = curRaw;
                prev = curRaw;
            }
            else
            {
                prev = curRaw;
            }

            deltas[i] = Math.Max(0d, delta);
        }

        return deltas;
    }

    public static IndexMarketSessionTotals ResolveSessionTotals(
        IReadOnlyList<double>? volumes,
        IReadOnlyList<double>? amounts,
        int count,
        IReadOnlyList<int>? minuteKeys = null)
    {
        var n = count;
        // A count of zero or less means the full length of volumes, or of amounts when volumes is
        // empty; a positive count is capped by that list's length. When neither list has entries,
        // the result is default.
        if (volumes is { Count: > 0 })
            n = Math.Min(n <= 0 ? volumes.Count : n, volumes.Count);
        else if (amounts is { Count: > 0 })
            n = Math.Min(n <= 0 ? amounts.Count : n, amounts.Count);
        else
            return default;

        if (n <= 0)
            return default;

        var volumeTotal = ResolveSeriesSessionTotal(volumes, n, minuteKeys);
        var amountTotal = ResolveSeriesSessionTotal(amounts, n, minuteKeys);
        return new IndexMarketSessionTotals(volumeTotal, amountTotal);
    }

    private static double ResolveSeriesSessionTotal(
        IReadOnlyList<double>? series,
        int count,
        IReadOnlyList<int>? minuteKeys)
    {
        if (series is null || series.Count == 0 || count <= 0)
            return 0d;

        var n = Math.Min(count, series.Count);
        // A series that already looks per-bar is summed as is; otherwise it is normalized first.
        // For example, cumulative 100 and 150 give deltas 100 and 50, for a total of 150. Amounts
        // go through the same check as volumes, and only finite positive entries are added.
        var deltas = LooksLikePerBarVolumes(series, n)
            ? series
            : NormalizeToPerBarVolumes(series, n, minuteKeys);

        var total = 0d;
        for (var i = 0; i < Math.Min(n, deltas.Count); i++)
        {
            var d = deltas[i];
            if (double.IsFinite(d) && d > 0)
                total += d;
        }

        return total;
    }

    private static string FormatBucketLabel(int sessionIndex, int bucketMinutes)
    {
        // Session index 0 is 09:30. Indices below 121 count on from there, and 121 onward count
        // from 13:00. The bucket's first index sets the label. For example, index 7 with 5-minute
        // buckets starts at 5, giving 09:35; index 123 with a size of 1 gives 13:02.
        var bucketStart = sessionIndex / bucketMinutes * bucketMinutes;
        var minutesOfDay = bucketStart < 121
            ? 9 * 60 + 30 + bucketStart
            : 13 * 60 + (bucketStart - 121);
        var hours = minutesOfDay / 60;
        var minutes = minutesOfDay % 60;
        return $"{hours:00}:{minutes:00}";
    }
}
