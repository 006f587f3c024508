/*
 * Turns index-market chart data into axis tick lists and label strings. Price ranges come from
 * positive OHLC values and get screen margins. Daily price ticks use a "nice" step from
 * NiceNumberStep. Percent, sub-chart and time ticks are also built, and crowded labels are culled.
 * All members are static and share only the constants below. Vertical ratios run 0 at the top to 1
 * at the bottom; horizontal ratios run from the left.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>轴标签着色；不相信 <c>涨跌:1/-1/0</c> 码，由 Presenter 按<b>数值符号</b>判定。</summary>
public enum IndexMarketAxisTone { Neutral, Up, Down }

/// <summary>
/// One axis label: its position as a 0–1 fraction along the axis, its text, and a tone that
/// defaults to Neutral.
/// </summary>
public sealed record IndexMarketAxisTick(
    double RatioFromTopOrLeft,
    string Text,
    IndexMarketAxisTone Tone = IndexMarketAxisTone.Neutral);

/// <summary>
/// 指数行情坐标轴的数据整形层（纯谓词 + 纯函数）。
/// Y 轴统一 0=顶端/1=底端；刻度按数值符号分色。
/// </summary>
public static class IndexMarketAxisPresenter
{
    /// <summary>
    /// Target pixel spacing between daily price ticks; a 400 px chart asks for 400 / 40 = 10 ticks.
    /// </summary>
    public const double IndexDailyPixelsPerTick = 40;
    /// <summary>
    /// Padding fraction for a flat price range; ResolveXAxisLabelLeft also uses it as its left-edge
    /// ratio threshold.
    /// </summary>
    public const double FlatPriceRelativePad = 0.02;
    /// <summary>
    /// Absolute padding floor, so a flat range at 0 still gets a nonzero width.
    /// </summary>
    public const double FlatPriceMinAbsPad = 0.0001;
    public const double IndexDailyAlignMaxExpandRatio = 2.0;

    /// <summary>屏幕坐标轴上下留白（0=顶端 / 1=底端）。</summary>
    public const double ScreenPriceTopMargin = 0.1;

    /// <summary>
    /// Bottom margin, a fraction of the final axis range just like the top margin.
    /// </summary>
    public const double ScreenPriceBottomMargin = 0.1;

    /// <summary>
    /// Rejects NaN, both infinities, zero and negatives.
    /// </summary>
    public static bool IsPositivePrice(double value) =>
        double.IsFinite(value) && value > 0;
    /// <summary>
    /// NaN bounds fall back to a step of 50, and reversed bounds are swapped. For min 3000, max
    /// 3300 at 400 px: desired is 10, the raw step is 300 / 9 ≈ 33.3, and NiceNumberStep rounds it
    /// up to 50.
    /// </summary>
    public static double ResolveIndexDailyPriceStep(double min, double max, double chartHeightPx = 400)
    {
        if (double.IsNaN(min) || double.IsNaN(max))
        {
            return 50;
        }

        if (max < min)
        {
            (min, max) = (max, min);
        }

        // A zero span is floored so the raw step stays positive; NiceNumberStep would return its
        // fallback of 50 otherwise.
        var span = Math.Max(max - min, 1e-6);
        // Heights of 8 px or less are treated as 400 px.
        var height = chartHeightPx > 8 ? chartHeightPx : 400;
        var desired = (int)Math.Round(height / IndexDailyPixelsPerTick);
        // The tick count is kept between 4 and 16 whatever the height.
        desired = Math.Clamp(desired, 4, 16);
        return NiceNumberStep(span / Math.Max(1, desired - 1));
    }

    /// <summary>
    /// The padding is the larger of 2% of |v| and 0.0001, and non-finite input is treated as 0. A
    /// value of 3000 gives (2940, 3060), and 0 gives (-0.0001, 0.0001).
    /// </summary>
    public static (double Min, double Max) ExpandFlatPriceRange(double value)
    {
        var v = double.IsFinite(value) ? value : 0;
        var pad = Math.Max(Math.Abs(v) * FlatPriceRelativePad, FlatPriceMinAbsPad);
        return (v - pad, v + pad);
    }

    /// <summary>仅聚合 H/L/O/C 四列；非正价不参与任何轴范围。</summary>
    public static bool TryResolvePositiveOhlcRange(
        IReadOnlyList<IndexMarketOhlcBar> bars,
        double? forceMin,
        double? forceMax,
        out double min,
        out double max)
    {
        // The sentinels start at opposite infinities so the first valid price replaces both; if no
        // bar has a positive price they stay infinite.
        min = double.PositiveInfinity;
        max = double.NegativeInfinity;
        if (bars is null || bars.Count == 0)
        {
            return false;
        }

        for (var i = 0; i < bars.Count; i++)
        {
            var bar = bars[i];
            ConsiderPositivePrice(bar.Low, ref min, ref max);
            ConsiderPositivePrice(bar.High, ref min, ref max);
            ConsiderPositivePrice(bar.Open, ref min, ref max);
            ConsiderPositivePrice(bar.Close, ref min, ref max);
        }

        // Forced bounds can only widen the range. With no usable bar prices, the result succeeds
        // only if both forced bounds are positive and in order.
        if (forceMin is { } fm && IsPositivePrice(fm))
        {
            min = Math.Min(min, fm);
        }

        if (forceMax is { } fx && IsPositivePrice(fx))
        {
            max = Math.Max(max, fx);
        }

        // Fails if either side never received a positive value.
        return double.IsFinite(min) && double.IsFinite(max) && max >= min;
    }

    /// <summary>
    /// Folds one value into the running min/max; non-positive or non-finite values leave both
    /// untouched.
    /// </summary>
    private static void ConsiderPositivePrice(double value, ref double min, ref double max)
    {
        if (!IsPositivePrice(value))
        {
            return;
        }

        if (value < min)
        {
            min = value;
        }

        if (value > max)
        {
            max = value;
        }
    }

    /// <summary>
    /// 日 K 屏幕坐标轴（0=顶端/1=底端）上下留白，默认各 10%。
    /// 注意：0.1 为<b>留白占据该轴范围的比例</b>。
    /// </summary>
    public static (double Min, double Max) ResolveScreenPriceRange(
        double dataMin,
        double dataMax,
        double topMargin = ScreenPriceTopMargin,
        double bottomMargin = ScreenPriceBottomMargin)
    {
        // NaN bounds are returned as given.
        if (double.IsNaN(dataMin) || double.IsNaN(dataMax))
        {
            return (dataMin, dataMax);
        }

        if (dataMax < dataMin)
        {
            (dataMin, dataMax) = (dataMax, dataMin);
        }

        // Each margin is limited to at most 45% of the axis.
        topMargin = Math.Clamp(topMargin, 0, 0.45);
        bottomMargin = Math.Clamp(bottomMargin, 0, 0.45);
        if (topMargin + bottomMargin >= 0.95)
        {
            topMargin = ScreenPriceTopMargin;
            bottomMargin = ScreenPriceBottomMargin;
        }

        // A flat range is first widened by ExpandFlatPriceRange, so the margins scale a nonzero
        // span.
        if (Math.Abs(dataMax - dataMin) < 1e-9)
        {
            (dataMin, dataMax) = ExpandFlatPriceRange(dataMin);
        }

        // The margins are shares of the final range, not of the data span: valueRange = span / (1
        // - top - bottom). For data 100..180 with 0.1 margins, span 80 / 0.8 gives 100, and the
        // result is (90, 190) with the data in the middle 80%.
        var span = Math.Max(dataMax - dataMin, 1e-9);
        var visibleSpan = Math.Max(0.05, 1 - topMargin - bottomMargin);
        var valueRange = span / visibleSpan;
        return (
            dataMin - valueRange * bottomMargin,
            dataMax + valueRange * topMargin);
    }

    /// <summary>
    /// 日 K 屏幕坐标轴 (0=顶端/1=底端) 统一 10% 上下留白。
    /// 合约：<c>0</c> = 顶端 → 较高的价；<c>1</c> = 底端。
    /// </summary>
    public static (double Min, double Max) AlignIndexDailyPriceRange(
        double min,
        double max,
        double chartHeightPx = 400) =>
        ResolveScreenPriceRange(min, max);

    /// <summary>
    /// Snaps min down and max up to multiples of step. A nonpositive step or NaN bound returns the
    /// input unchanged. For example, 3012..3288 with step 50 becomes 3000..3300.
    /// </summary>
    public static (double Min, double Max) AlignToStep(double min, double max, double step)
    {
        if (step <= 0 || double.IsNaN(min) || double.IsNaN(max))
        {
            return (min, max);
        }

        if (max < min)
        {
            (min, max) = (max, min);
        }

        var alignedMin = Math.Floor(min / step) * step;
        var alignedMax = Math.Ceiling(max / step) * step;
        // When both ends snap to the same multiple, one step is added on each side; 3000..3000
        // with step 50 becomes 2950..3050.
        if (Math.Abs(alignedMax - alignedMin) < 1e-9)
        {
            alignedMin -= step;
            alignedMax += step;
        }

        return (alignedMin, alignedMax);
    }
    /// <summary>
    /// Labels the multiples of the step from ResolveIndexDailyPriceStep that fall inside [min,
    /// max], ordered top to bottom. For 3000..3300 at step 50 this gives 3300 at ratio 0, 3250 at
    /// 1/6, and so on down to 3000 at ratio 1: seven ticks.
    /// </summary>
    public static IReadOnlyList<IndexMarketAxisTick> BuildIndexDailyPriceTicks(
        double min,
        double max,
        double chartHeightPx = 400)
    {
        if (double.IsNaN(min) || double.IsNaN(max))
        {
            return Array.Empty<IndexMarketAxisTick>();
        }

        if (max < min)
        {
            (min, max) = (max, min);
        }

        var span = Math.Max(1e-9, max - min);
        var step = ResolveIndexDailyPriceStep(min, max, chartHeightPx);
        var ticks = new List<IndexMarketAxisTick>();
        // first is the largest multiple of step not above max. The guard steps back once if
        // floating rounding pushed it just over.
        var first = Math.Floor(max / step) * step;
        if (first > max + step * 1e-9)
        {
            first -= step;
        }

        var iteration = 0;
        // Walks downward with a small tolerance so min itself is kept. The 32-iteration cap bounds
        // the loop whatever the step.
        for (var price = first; price >= min - step * 1e-6 && iteration < 32; price -= step, iteration++)
        {
            // Re-snapping each price to a step multiple removes drift from repeated subtraction,
            // such as 0.1 steps.
            var rounded = Math.Round(price / step) * step;
            if (rounded < min - step * 1e-6 || rounded > max + step * 1e-6)
            {
                continue;
            }

            // Ratio from the top is (max - price) / span, clamped to 0..1.
            var ratioFromTop = Math.Clamp((max - rounded) / span, 0, 1);
            ticks.Add(new IndexMarketAxisTick(
                ratioFromTop,
                FormatIndexDailyPriceLabel(rounded, step),
                IndexMarketAxisTone.Neutral));
        }

        // When no multiple lands inside the range, max and min are labelled at the two ends
        // instead.
        if (ticks.Count == 0)
        {
            ticks.Add(new IndexMarketAxisTick(0, FormatIndexDailyPriceLabel(max, step), IndexMarketAxisTone.Neutral));
            ticks.Add(new IndexMarketAxisTick(1, FormatIndexDailyPriceLabel(min, step), IndexMarketAxisTone.Neutral));
        }

        return ticks;
    }

    /// <summary>
    /// Steps of 1 or more use two fixed decimals, so 3250 becomes "3250.00". Smaller steps show up
    /// to four decimals with trailing zeros dropped, so 1.25 stays "1.25".
    /// </summary>
    public static string FormatIndexDailyPriceLabel(double value, double step) =>
        step >= 1
            ? value.ToString("0.00", CultureInfo.InvariantCulture)
            : value.ToString("0.####", CultureInfo.InvariantCulture);

    /// <summary>
    /// Rounds raw up to 1, 2, 5 or 10 times a power of ten, and invalid input gives 50. For 33.3:
    /// exp 1, fraction 3.33, result 5 × 10 = 50. For 0.012: exp -2, fraction 1.2, result 0.02.
    /// </summary>
    public static double NiceNumberStep(double raw)
    {
        if (raw <= 0 || double.IsNaN(raw) || double.IsInfinity(raw))
        {
            return 50;
        }

        var exp = Math.Floor(Math.Log10(raw));
        var pow = Math.Pow(10, exp);
        var fraction = raw / pow;
        double nice = fraction <= 1 ? 1 : fraction <= 2 ? 2 : fraction <= 5 ? 5 : 10;
        return nice * pow;
    }

    /// <summary>
    /// Evenly spaced prices from max at the top to min at the bottom; it needs count ≥ 2 and max
    /// &gt; min. With 90..190 and count 5 the labels are 190, 165, 140, 115 and 90.
    /// </summary>
    public static IReadOnlyList<IndexMarketAxisTick> BuildPriceTicks(double min, double max, int count = 5)
    {
        if (count < 2 || max <= min)
        {
            return Array.Empty<IndexMarketAxisTick>();
        }

        var ticks = new List<IndexMarketAxisTick>(count);
        for (var i = 0; i < count; i++)
        {
            var ratio = (double)i / (count - 1);
            var price = max - (max - min) * ratio;
            ticks.Add(new IndexMarketAxisTick(ratio, price.ToString("0.00"), IndexMarketAxisTone.Neutral));
        }

        return ticks;
    }
    /// <summary>
    /// Same spacing as BuildPriceTicks, but each label is the percent change from prevClose. A
    /// zero, negative or non-finite prevClose gives no ticks.
    /// </summary>
    public static IReadOnlyList<IndexMarketAxisTick> BuildMinuteChangePercentTicks(
        double min,
        double max,
        double prevClose,
        int count = 5)
    {
        if (count < 2 || max <= min || prevClose <= 0 || !double.IsFinite(prevClose))
        {
            return Array.Empty<IndexMarketAxisTick>();
        }

        var ticks = new List<IndexMarketAxisTick>(count);
        for (var i = 0; i < count; i++)
        {
            var ratio = (double)i / (count - 1);
            var price = max - (max - min) * ratio;
            // Changes within ±0.005% count as flat: neutral tone and the text "0.00%". For
            // prevClose 100 over 98..102, the top tick reads "+2.00%" with tone Up and the middle
            // one reads "0.00%".
            var percent = (price - prevClose) / prevClose * 100;
            // 语义色按<b>数值符号</b>判定（平盘中性）。
            var tone = percent > 0.005 ? IndexMarketAxisTone.Up :
                percent < -0.005 ? IndexMarketAxisTone.Down :
                IndexMarketAxisTone.Neutral;
            // 平盘一律 0.00%。
            var text = Math.Abs(percent) < 0.005
                ? "0.00%"
                : $"{percent:+0.00;-0.00;0.00}%";
            ticks.Add(new IndexMarketAxisTick(ratio, text, tone));
        }

        return ticks;
    }

    /// <summary>
    /// Samples up to maxLabels dates evenly across the series. Each label sits at the center of its
    /// slot among tradeDates.Count + rightEmptySlots slots. Empty right slots also get one
    /// projected future date label.
    /// </summary>
    public static IReadOnlyList<IndexMarketAxisTick> BuildDailyTimeTicks(
        IReadOnlyList<string> tradeDates,
        int maxLabels = 6,
        int rightEmptySlots = 0)
    {
        if (tradeDates.Count == 0)
        {
            return Array.Empty<IndexMarketAxisTick>();
        }

        var extra = Math.Max(0, rightEmptySlots);
        var totalSlots = tradeDates.Count + extra;
        // With empty right slots, one label is held back for the future date, while still sampling
        // at least two real dates.
        var sampleCount = extra > 0
            ? Math.Min(Math.Max(2, maxLabels - 1), tradeDates.Count)
            : Math.Min(maxLabels, tradeDates.Count);
        var ticks = new List<IndexMarketAxisTick>(sampleCount + (extra > 0 ? 1 : 0));
        for (var s = 0; s < sampleCount; s++)
        {
            // Sample s maps to round(s × (Count - 1) / (sampleCount - 1)). For 100 dates and 6
            // samples this gives indices 0, 20, 40, 59, 79 and 99, so both ends are always
            // labelled.
            var dataIndex = sampleCount == 1
                ? 0
                : (int)Math.Round((double)s * (tradeDates.Count - 1) / (sampleCount - 1));
            dataIndex = Math.Clamp(dataIndex, 0, tradeDates.Count - 1);
            var ratio = SlotCenterRatio(dataIndex, totalSlots);
            var label = FormatDailyAxisLabel(tradeDates[dataIndex]);
            ticks.Add(new IndexMarketAxisTick(ratio, label, IndexMarketAxisTone.Neutral));
        }

        // The future label is added only if the last date parses. It sits in the final slot, dated
        // `extra` weekdays after the last date.
        if (extra > 0 && TryParseTradeDate(tradeDates[^1], out var lastDate))
        {
            var futureDate = AddWeekdays(lastDate, extra);
            var futureRatio = SlotCenterRatio(tradeDates.Count + extra - 1, totalSlots);
            ticks.Add(new IndexMarketAxisTick(
                futureRatio,
                FormatDailyAxisLabel(futureDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)),
                IndexMarketAxisTone.Neutral));
        }

        return ticks;
    }
    /// <summary>
    /// Returns the center of a slot as a fraction: slot 0 of 10 gives 0.05, and a nonpositive slot
    /// count gives 0.
    /// </summary>
    public static double SlotCenterRatio(int slotIndex, int slotCount)
    {
        if (slotCount <= 0)
        {
            return 0;
        }

        return slotCount == 1 ? 0.5 : (slotIndex + 0.5) / slotCount;
    }

    /// <summary>
    /// Counts forward skipping only Saturdays and Sundays, and the time of day is dropped. Three
    /// weekdays after a Friday is the following Wednesday; n ≤ 0 returns the same day.
    /// </summary>
    public static DateTime AddWeekdays(DateTime from, int n)
    {
        if (n <= 0)
        {
            return from.Date;
        }

        var date = from.Date;
        var added = 0;
        while (added < n)
        {
            date = date.AddDays(1);
            if (date.DayOfWeek is DayOfWeek.Saturday or DayOfWeek.Sunday)
            {
                continue;
            }

            added++;
        }

        return date;
    }

    public static IReadOnlyList<IndexMarketAxisTick> BuildMinuteTimeTicks(
        IReadOnlyList<int> minuteKeys,
        string? timeline = null,
        string? tradeDate = null,
        DateTime? now = null,
        IReadOnlyList<string>? tradeDates = null)
    {
        // Continuous timelines take their ticks from FundDetailGuZhiTrendPresenter, keeping ratio
        // and text, anchored on the date resolved by IndexMarketSessionTimeline.
        if (IndexMarketSessionTimeline.IsContinuousTimeline(timeline))
        {
            var anchorDate = IndexMarketSessionTimeline.ResolveMinuteChartAnchor(
                timeline, minuteKeys, tradeDate, tradeDates, now);
            return FundDetailGuZhiTrendPresenter.BuildContinuousSessionAxisTicks(timeline, anchorDate)
                .Select(t => new IndexMarketAxisTick(t.Ratio, t.Text))
                .ToArray();
        }

        var ticks = new List<IndexMarketAxisTick>(5);
        // Adds a label for a clock time written as an hhmm integer, such as 930 for 9:30. It is
        // skipped when the mapper has no session index for that time.
        void AddAnchor(int minuteKey)
        {
            if (!IndexMarketChartMapper.TryMinuteKeyToSessionIndex(minuteKey, out var idx))
            {
                return;
            }

            ticks.Add(new IndexMarketAxisTick(
                IndexMarketChartMapper.SessionIndexToRatio(idx),
                IndexMarketChartMapper.FormatMinuteKey(minuteKey)));
        }

        AddAnchor(930);
        AddAnchor(1030);
        // When both 11:30 and 13:00 map, one combined label goes at the integer midpoint of their
        // session indices instead of two separate labels.
        if (IndexMarketChartMapper.TryMinuteKeyToSessionIndex(1130, out var morningMid)
            && IndexMarketChartMapper.TryMinuteKeyToSessionIndex(1300, out var afternoonMid))
        {
            var mergedIdx = (morningMid + afternoonMid) / 2;
            ticks.Add(new IndexMarketAxisTick(
                IndexMarketChartMapper.SessionIndexToRatio(mergedIdx),
                "11:30/13:00",
                IndexMarketAxisTone.Neutral));
        }
        else
        {
            AddAnchor(1130);
            AddAnchor(1300);
        }

        AddAnchor(1400);
        AddAnchor(1500);
        return ticks;
    }
    /// <summary>
    /// Normalizes a parsed value to yyyy-MM-dd, adding HH:mm when a time was parsed. Unparseable
    /// text comes back trimmed, and null becomes empty.
    /// </summary>
    public static string FormatDailyAxisLabel(string tradeDate)
    {
        if (!TryParseTradeDate(tradeDate, out var date, out var hasTime))
        {
            return (tradeDate ?? string.Empty).Trim();
        }

        if (!hasTime)
        {
            return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        return date.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Prefixes a weekday label. Date-only values go through
    /// IndexMarketCandleCopyPresenter.FormatWeekdayDate; values with a time use the local format
    /// string. Unparseable text comes back trimmed.
    /// </summary>
    public static string FormatCrosshairDate(string tradeDate)
    {
        if (!TryParseTradeDate(tradeDate, out var date, out var hasTime))
        {
            return (tradeDate ?? string.Empty).Trim();
        }

        if (!hasTime)
        {
            return FormatCrosshairDate(date);
        }

        return FormatCrosshairDateTime(date);
    }

    public static string FormatCrosshairDate(DateTime date) =>
        IndexMarketCandleCopyPresenter.FormatWeekdayDate(ResolveAxisWeekdayLabel(date.DayOfWeek), date);

    public static string FormatCrosshairDateTime(DateTime date)
    {
        var weekday = ResolveAxisWeekdayLabel(date.DayOfWeek);
        return string.Format(
            CultureInfo.InvariantCulture,
            "周{0} {1:yyyy-MM-dd HH:mm}",
            weekday,
            date);
    }

    /// <summary>
    /// Weekday labels come from IndexMarketCandleCopyPresenter constants; an out-of-range enum
    /// value gives an empty string.
    /// </summary>
    private static string ResolveAxisWeekdayLabel(DayOfWeek dayOfWeek) => dayOfWeek switch
    {
        DayOfWeek.Sunday => IndexMarketCandleCopyPresenter.WeekdaySun,
        DayOfWeek.Monday => IndexMarketCandleCopyPresenter.WeekdayMon,
        DayOfWeek.Tuesday => IndexMarketCandleCopyPresenter.WeekdayTue,
        DayOfWeek.Wednesday => IndexMarketCandleCopyPresenter.WeekdayWed,
        DayOfWeek.Thursday => IndexMarketCandleCopyPresenter.WeekdayThu,
        DayOfWeek.Friday => IndexMarketCandleCopyPresenter.WeekdayFri,
        DayOfWeek.Saturday => IndexMarketCandleCopyPresenter.WeekdaySat,
        _ => string.Empty,
    };

    private static bool TryParseTradeDate(string tradeDate, out DateTime date) =>
        TryParseTradeDate(tradeDate, out date, out _);

    /// <summary>
    /// Parsers are tried in a fixed order, and only the first branch reports a time. The general
    /// parse at the end leaves hasTime false even when the text had a time.
    /// </summary>
    private static bool TryParseTradeDate(string tradeDate, out DateTime date, out bool hasTime)
    {
        date = default;
        hasTime = false;
        var text = (tradeDate ?? string.Empty).Trim();
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }

        // For "yyyy-MM-dd HH:mm[:ss]", only the first 16 or 19 characters are parsed and anything
        // after them is ignored.
        if (text.Length >= 16 && text[4] == '-' && text[7] == '-' && text[10] == ' ')
        {
            var format = text.Length >= 19 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm";
            var slice = text.Length >= 19 ? text.AsSpan(0, 19) : text.AsSpan(0, 16);
            if (DateTime.TryParseExact(
                    slice,
                    format.AsSpan(),
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.None,
                    out date))
            {
                hasTime = true;
                return true;
            }
        }

        // Also reached when the date-time branch fails; it then parses just the leading
        // ten-character date.
        if (text.Length >= 10 && text[4] == '-')
        {
            return DateTime.TryParseExact(
                text.AsSpan(0, 10),
                "yyyy-MM-dd".AsSpan(),
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out date);
        }

        // Compact eight-digit dates in yyyyMMdd form; characters after the eighth are ignored.
        if (text.Length >= 8 && text.Take(8).All(char.IsDigit))
        {
            return DateTime.TryParseExact(
                text.AsSpan(0, 8),
                "yyyyMMdd".AsSpan(),
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out date);
        }

        // Last resort: a general parse with the invariant culture.
        return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
    }
    /// <summary>
    /// 副图坐标刻度；窄画布按数值降档（固定 0–100 轴：3 档；100/50/0），差额 / ΔMA 等为 4 档。
    /// </summary>
    public static IReadOnlyList<IndexMarketAxisTick> BuildSubChartTicks(
        double min,
        double max,
        IndexMarketSubIndicatorKind kind,
        int count = 4,
        double axisHeightPx = 0)
    {
        // Fewer than two requested ticks gives an empty list.
        if (count < 2)
        {
            return Array.Empty<IndexMarketAxisTick>();
        }

        var effectiveCount = count;
        // A height of 0 means the height is unknown, so no cap applies. Under 90 px the count is
        // capped at 3, and under 60 px at 2.
        if (axisHeightPx > 0 && axisHeightPx < 90)
        {
            effectiveCount = Math.Min(effectiveCount, 3);
        }

        if (axisHeightPx > 0 && axisHeightPx < 60)
        {
            effectiveCount = Math.Min(effectiveCount, 2);
        }

        // Fixed-range indicators ignore min and max and always label 100 at the top and 0 at the
        // bottom, with 50 in the middle unless capped to two ticks.
        if (IndexMarketSubIndicatorRegistry.Get(kind).AxisMode == IndexMarketSubAxisMode.FixedRange)
        {
            if (effectiveCount <= 2)
            {
                return new[]
                {
                    new IndexMarketAxisTick(0, "100", IndexMarketAxisTone.Neutral),
                    new IndexMarketAxisTick(1, "0", IndexMarketAxisTone.Neutral),
                };
            }

            return new[]
            {
                new IndexMarketAxisTick(0, "100", IndexMarketAxisTone.Neutral),
                new IndexMarketAxisTick(0.5, "50", IndexMarketAxisTone.Neutral),
                new IndexMarketAxisTick(1, "0", IndexMarketAxisTone.Neutral),
            };
        }

        // A degenerate range is widened by 1 so the labels differ.
        if (max <= min)
        {
            max = min + 1;
        }

        var list = new List<IndexMarketAxisTick>(effectiveCount);
        for (var i = 0; i < effectiveCount; i++)
        {
            // 1 档置中。
            var ratio = effectiveCount == 1 ? 0.5 : (double)i / (effectiveCount - 1);
            // Values run from max at the top to min at the bottom, with text formatted per
            // indicator by IndexMarketIndicatorEngine.
            var value = max - (max - min) * ratio;
            list.Add(new IndexMarketAxisTick(
                ratio,
                IndexMarketIndicatorEngine.FormatSubAxisValue(value, kind),
                IndexMarketAxisTone.Neutral));
        }

        // Ticks closer than 12 px are thinned before returning.
        return CullVerticalAxisTicks(list, axisHeightPx, 12);
    }
    /// <summary>
    /// Ticks are sorted by ratio and converted to pixels. With a 30 px axis at 0, 10, 20 and 30 px
    /// and a 12 px gap, 10 is too close to the top and 20 too close to the bottom. That leaves [0,
    /// 30].
    /// </summary>
    public static IReadOnlyList<IndexMarketAxisTick> CullVerticalAxisTicks(
        IReadOnlyList<IndexMarketAxisTick> ticks,
        double axisHeightPx,
        double minGapPx)
    {
        // Zero or one tick, an axis under 8 px or a nonpositive gap returns the input as is; null
        // gives an empty list.
        if (ticks is null || ticks.Count <= 1 || axisHeightPx < 8 || minGapPx <= 0)
        {
            return ticks ?? Array.Empty<IndexMarketAxisTick>();
        }

        var ordered = ticks.OrderBy(t => t.RatioFromTopOrLeft).ToList();
        if (ordered.Count <= 2)
        {
            return ordered;
        }

        // 中间档须与上一保留档及末档都相距至少最小间距。
        var kept = new List<IndexMarketAxisTick>(ordered.Count) { ordered[0] };
        // The first tick is always kept and prevTop tracks the last kept position.
        var prevTop = ordered[0].RatioFromTopOrLeft * axisHeightPx;
        var maxTopPx = ordered[^1].RatioFromTopOrLeft * axisHeightPx;

        for (var i = 1; i < ordered.Count - 1; i++)
        {
            var top = ordered[i].RatioFromTopOrLeft * axisHeightPx;
            if (top - prevTop < minGapPx || maxTopPx - top < minGapPx)
            {
                continue;
            }

            kept.Add(ordered[i]);
            prevTop = top;
        }

        // 末档若与已保留件距离仍 ≥ 半最小间距才追加。
        if (maxTopPx - prevTop >= minGapPx * 0.5 || kept.Count == 1)
        {
            // If only the first tick survived, the last is appended regardless of spacing.
            kept.Add(ordered[^1]);
            return kept;
        }

        // 否则以末档替换最后一个保留档。
        if (!ReferenceEquals(kept[^1], ordered[^1]) && kept[^1].Text != ordered[^1].Text)
        {
            kept[^1] = ordered[^1];
        }

        return kept;
    }

    /// <summary>
    /// Parsed values become MM-dd or MM-dd HH:mm. Otherwise the trimmed text is returned, cut to
    /// its last five characters when it is ten or more long.
    /// </summary>
    public static string FormatDailyAxisLabelShort(string tradeDate)
    {
        var text = (tradeDate ?? string.Empty).Trim();
        if (TryParseTradeDate(text, out var date, out var hasTime))
        {
            return hasTime
                ? date.ToString("MM-dd HH:mm", CultureInfo.InvariantCulture)
                : date.ToString("MM-dd", CultureInfo.InvariantCulture);
        }

        var iso = FormatDailyAxisLabel(text);
        return iso.Length >= 10 ? iso[^5..] : iso;
    }

    /// <summary>
    /// The crosshair X label uses the same full format as the daily axis.
    /// </summary>
    public static string FormatCrosshairXAxisLabel(string tradeDate) =>
        FormatDailyAxisLabel(tradeDate);

    /// <summary>
    /// The first tick, or one at ratio ≤ 0.02, is left-aligned at 0, and ratios ≥ 0.92 are
    /// right-aligned. Others are centered on their ratio and clamped inside the canvas: ratio 0.5,
    /// canvas 500 and label 60 give 250 - 30 = 220.
    /// </summary>
    public static double ResolveXAxisLabelLeft(double ratio, double canvasWidth, double labelWidth, int tickIndex, int tickCount)
    {
        if (canvasWidth <= 0 || labelWidth <= 0 || tickCount <= 0)
        {
            return 0;
        }

        if (tickIndex <= 0 || ratio <= FlatPriceRelativePad)
        {
            return 0;
        }

        if (ratio >= 0.92)
        {
            return Math.Max(0, canvasWidth - labelWidth);
        }

        return Math.Clamp(ratio * canvasWidth - labelWidth * 0.5, 0, Math.Max(0, canvasWidth - labelWidth));
    }

    /// <summary>
    /// Walks from the last placement backward. A label is kept only if its right edge plus the gap
    /// stays at or left of the previously kept left edge, so the last placement is always kept. For
    /// (0,60), (50,60), (120,60) with gap 6, it keeps indices 1 and 2 and drops 0 because 66 &gt;
    /// 50.
    /// </summary>
    public static IReadOnlyList<(int Index, double Left)> CullHorizontalAxisPlacements(
        IReadOnlyList<(double Left, double Width)> placements,
        double minGapPx = 6)
    {
        if (placements is null || placements.Count == 0)
        {
            return Array.Empty<(int, double)>();
        }

        var kept = new List<(int Index, double Left)>(placements.Count);
        var rightLimit = double.PositiveInfinity;
        for (var i = placements.Count - 1; i >= 0; i--)
        {
            var left = placements[i].Left;
            if (left + placements[i].Width + minGapPx > rightLimit)
            {
                continue;
            }

            kept.Add((i, left));
            rightLimit = left;
        }

        // The backward walk collected entries last-first; reversing restores ascending index
        // order.
        kept.Reverse();
        return kept;
    }
}
