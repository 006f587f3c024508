/*
 * Builds crosshair hover text for index market charts: newline-joined readouts for daily bars and
 * minute points, and TipModel headers with labeled, toned rows for daily, minute and sub-indicator
 * panes. Daily and minute paths measure change, percent change and amplitude against a previous
 * close and report zeros when that close is not positive. Trade-date strings pass through
 * TryParseTipDate into a weekday-tagged header, and MergeTipModels stacks a main-pane model above
 * a sub-pane model. Helpers also map between pixel Y and plot values and scale large volumes and
 * amounts before handing them to the copy formatters.
 */
using System.Globalization;
using Mivarel.Application;

namespace Mivarel.Presentation;

/// <summary>悬浮提示文案：标题一行 + 数据行。</summary>
public static class IndexMarketCrosshairPresenter
{
    public static string BuildDailyReadout(IndexMarketOhlcBar bar)
    {
        // A null bar yields an empty string instead of throwing.
        if (bar is null)
        {
            return string.Empty;
        }

        // Without a positive PrevClose all three derived values fall back to 0, so there is no
        // division by zero; e.g. PrevClose 3000, Close 3030, High 3050, Low 2990 gives change 30,
        // changePct 1 and amp 2.
        var change = bar.PrevClose > 0 ? bar.Close - bar.PrevClose : 0;
        var changePct = bar.PrevClose > 0 ? change / bar.PrevClose * 100 : 0;
        var amp = bar.PrevClose > 0 ? (bar.High - bar.Low) / bar.PrevClose * 100 : 0;

        var date = IndexMarketAxisPresenter.FormatCrosshairDate(bar.TradeDate);
        // The element order here is the line order of the readout: date, open, high, low, close,
        // change, percent, amplitude, volume, amount.
        ReadOnlySpan<string> parts =
        [
            date,
            IndexMarketCandleCopyPresenter.FormatBarOpen(bar.Open),
            IndexMarketCandleCopyPresenter.FormatBarHigh(bar.High),
            IndexMarketCandleCopyPresenter.FormatBarLow(bar.Low),
            IndexMarketCandleCopyPresenter.FormatBarClose(bar.Close),
            IndexMarketCandleCopyPresenter.FormatChange(change),
            IndexMarketCandleCopyPresenter.FormatPct(changePct),
            IndexMarketCandleCopyPresenter.FormatAmplitude(amp),
            IndexMarketCandleCopyPresenter.FormatVolumeLabel(FormatVolume(bar.Volume)),
            IndexMarketCandleCopyPresenter.FormatAmountLabel(FormatAmount(bar.Amount))
        ];
        return string.Join(Environment.NewLine, parts);
    }

    /// <summary>
    /// Input that cannot be parsed comes back trimmed, with null turned into empty; parsed input
    /// with a time gets minutes plus a weekday suffix, and date-only input goes to
    /// FormatDailyTitle.
    /// </summary>
    public static string FormatTipDate(string tradeDate)
    {
        if (!TryParseTipDate(tradeDate, out var parsed, out var hasTime))
        {
            return (tradeDate ?? string.Empty).Trim();
        }

        var weekday = ResolveWeekdayLabel(parsed.DayOfWeek);
        return hasTime
            ? string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm} 周{1}", parsed, weekday)
            : IndexMarketCandleCopyPresenter.FormatDailyTitle(parsed, weekday);
    }

    private static string ResolveWeekdayLabel(DayOfWeek dayOfWeek)
    {
        // The default arm cannot be reached by a defined DayOfWeek value and gives an empty label.
        return dayOfWeek switch
        {
            DayOfWeek.Sunday => IndexMarketCandleCopyPresenter.WeekdaySun,
            DayOfWeek.Monday => IndexMarketCandleCopyPresenter.WeekdayMon,
            DayOfWeek.Tuesday => IndexMarketCandleCopyPresenter.WeekdayTue,
            DayOfWeek.Wednesday => IndexMarketCandleCopyPresenter.WeekdayWed,
            DayOfWeek.Thursday => IndexMarketCandleCopyPresenter.WeekdayThu,
            DayOfWeek.Friday => IndexMarketCandleCopyPresenter.WeekdayFri,
            DayOfWeek.Saturday => IndexMarketCandleCopyPresenter.WeekdaySat,
            _ => string.Empty
        };
    }

    /// <summary>
    /// Convenience overload that drops the hasTime flag.
    /// </summary>
    private static bool TryParseTipDate(string tradeDate, out DateTime date)
    {
        return TryParseTipDate(tradeDate, out date, out _);
    }

    /// <summary>
    /// Formats are tried from strictest to loosest: dashed date-time, dashed date, then digit-only,
    /// then a general invariant-culture parse.
    /// </summary>
    private static bool TryParseTipDate(string tradeDate, out DateTime date, out bool hasTime)
    {
        date = default;
        hasTime = false;
        var source = (tradeDate ?? string.Empty).Trim();
        if (string.IsNullOrEmpty(source))
        {
            return false;
        }

        // The date-time form needs at least 16 characters, dashes at index 4 and 7 and a space at
        // index 10; seconds are parsed when 19 or more characters are present, and anything after
        // that is ignored.
        if (source.Length >= 16
            && source[4] == '-'
            && source[7] == '-'
            && source[10] == ' '
            && DateTime.TryParseExact(
                source.Length >= 19 ? source.AsSpan(0, 19) : source.AsSpan(0, 16),
                source.Length >= 19 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm",
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out date))
        {
            // Only this branch sets hasTime, so only this form makes FormatTipDate show hours and
            // minutes.
            hasTime = true;
            return true;
        }

        // Text after the first 10 characters is ignored, and a failed parse here returns false
        // without trying the digit fallback.
        if (source.Length >= 10
            && source[4] == '-'
            && source[7] == '-')
        {
            return DateTime.TryParseExact(source.AsSpan(0, 10), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
        }

        // Every non-digit is stripped and the first eight digits are read as a compact
        // year-month-day value.
        var digits = new string(source.Where(char.IsDigit).ToArray());
        if (digits.Length >= 8)
        {
            return DateTime.TryParseExact(digits.AsSpan(0, 8), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
        }

        // Reached when fewer than eight digits remain; hasTime stays false even if this parse
        // reads a time.
        return DateTime.TryParse(source, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
    }

    public static TipModel BuildDailyTipModel(IndexMarketOhlcBar bar, double crosshairPrice, double? priorClose = null)
    {
        // The reference close prefers bar.PrevClose, then a positive priorClose, else 0, which
        // zeroes the derived rows; e.g. PrevClose 0, priorClose 2000, Close 2010 gives +10.00 and
        // +0.50%.
        var effectivePrev = bar.PrevClose > 0 ? bar.PrevClose : priorClose is > 0 ? priorClose.Value : 0;
        var change = effectivePrev > 0 ? bar.Close - effectivePrev : 0;
        var changePct = effectivePrev > 0 ? change / effectivePrev * 100 : 0;
        var amp = effectivePrev > 0 ? (bar.High - bar.Low) / effectivePrev * 100 : 0;

        // The first row shows the price under the cursor, not a bar value; the signed format
        // "+0.00;-0.00;0.00" prints an explicit sign and an unsigned zero.
        return new TipModel(
            FormatTipDate(bar.TradeDate),
            [
                new TipRow(IndexMarketCandleCopyPresenter.SeriesValue, $"{crosshairPrice:0.00}", TipValueTone.Accent),
                new TipRow(IndexMarketCandleCopyPresenter.Open, $"{bar.Open:0.00}", TipValueTone.UpDown),
                new TipRow(IndexMarketCandleCopyPresenter.Close, $"{bar.Close:0.00}", TipValueTone.UpDown),
                new TipRow(IndexMarketCandleCopyPresenter.High, $"{bar.High:0.00}", TipValueTone.UpDown),
                new TipRow(IndexMarketCandleCopyPresenter.Low, $"{bar.Low:0.00}", TipValueTone.UpDown),
                new TipRow(IndexMarketCandleCopyPresenter.Change, $"{change:+0.00;-0.00;0.00}", TipValueTone.UpDown),
                new TipRow(IndexMarketCandleCopyPresenter.ChangePct, $"{changePct:+0.00;-0.00;0.00}%", TipValueTone.UpDown),
                new TipRow(IndexMarketCandleCopyPresenter.Amplitude, $"{amp:+0.00;-0.00;0.00}%", TipValueTone.Cyan),
                new TipRow(IndexMarketCandleCopyPresenter.Volume, FormatVolume(bar.Volume), TipValueTone.Cyan),
                new TipRow(IndexMarketCandleCopyPresenter.Amount, FormatAmount(bar.Amount), TipValueTone.Cyan)
            ]);
    }

    /// <summary>合并主图与副图（若有）悬浮行，主图在上。</summary>
    public static TipModel MergeTipModels(TipModel primary, TipModel secondary)
    {
        // If either side has no rows the other model is returned as is; when both have rows the
        // header is primary's unless it is blank.
        if (secondary.Rows.Count == 0)
        {
            return primary;
        }

        if (primary.Rows.Count == 0)
        {
            return secondary;
        }

        // Rows are copied into a new list so the primary model's list is never changed.
        var rows = new List<TipRow>(primary.Rows);
        rows.AddRange(secondary.Rows);
        return new TipModel(
            string.IsNullOrWhiteSpace(primary.Header) ? secondary.Header : primary.Header,
            rows);
    }

    public static TipModel BuildMinuteTipModel(
        string tradeDay,
        int minuteKey,
        double price,
        double avg,
        double crosshairPrice,
        double? prevClose,
        double volume,
        double amount)
    {
        // Change and percent are 0 unless prevClose is present and positive.
        var change = prevClose is > 0 ? price - prevClose.Value : 0;
        var changePct = prevClose is > 0 ? change / prevClose.Value * 100 : 0;

        var header = FormatTipDate(tradeDay);
        // The header joins date and minute text with a space; if either is blank the other stands
        // alone.
        var keyText = IndexMarketChartMapper.FormatMinuteKey(minuteKey);
        if (!string.IsNullOrWhiteSpace(keyText))
        {
            header = string.IsNullOrWhiteSpace(header) ? keyText : $"{header} {keyText}";
        }

        var rows = new List<TipRow>
        {
            new(IndexMarketCandleCopyPresenter.SeriesValue, $"{crosshairPrice:0.00}", TipValueTone.Accent),
            new(IndexMarketCandleCopyPresenter.LastPrice, $"{price:0.00}", TipValueTone.UpDown),
            new(IndexMarketCandleCopyPresenter.AvgPrice, $"{avg:0.00}", TipValueTone.UpDown),
            new(IndexMarketCandleCopyPresenter.Change, $"{change:+0.00;-0.00;0.00}", TipValueTone.UpDown),
            new(IndexMarketCandleCopyPresenter.ChangePct, $"{changePct:+0.00;-0.00;0.00}%", TipValueTone.UpDown),
            new(IndexMarketCandleCopyPresenter.Volume, FormatVolume(volume), TipValueTone.Cyan)
        };

        // The amount row is added only for positive amounts, so minute tips can have six or seven
        // rows.
        if (amount > 0)
        {
            rows.Add(new TipRow(IndexMarketCandleCopyPresenter.Amount, FormatAmount(amount), TipValueTone.Cyan));
        }

        return new TipModel(header, rows);
    }

    /// <summary>副图悬浮展示，数据行由指标规格生成。</summary>
    public static TipModel BuildSubIndicatorTipModel(
        string header,
        IndexMarketSubIndicatorKind kind,
        IReadOnlyList<IndexMarketOhlcBar> bars,
        int index,
        IndexMarketSubIndicatorParams? subParams = null,
        IndexMarketIndicatorEngine.MacdSeries? macd = null,
        IndexMarketIndicatorEngine.KdjSeries? kdj = null,
        double[]? rsi = null)
    {
        var spec = IndexMarketSubIndicatorRegistry.Get(kind);
        var effective = subParams ?? IndexMarketSubIndicatorParams.Default;
        // A null subParams uses the default parameters; an empty bar list or out-of-range index
        // gives a header-only model with no rows, and a blank header falls back to the spec title.
        if (bars.Count == 0 || index < 0 || index >= bars.Count)
        {
            return new TipModel(string.IsNullOrWhiteSpace(header) ? spec.Title : header, []);
        }

        // Precomputed MACD, KDJ and RSI series are passed through as caches; any of them may be
        // null.
        var context = new IndexMarketSubLegendContext(
            bars,
            index,
            effective,
            new IndexMarketSubIndicatorCaches
            {
                Macd = macd,
                Kdj = kdj,
                Rsi = rsi
            });

        // A spec without a BuildTipRows delegate produces an empty row list.
        var rows = spec.BuildTipRows?.Invoke(context) ?? Array.Empty<TipRow>();
        return new TipModel(string.IsNullOrWhiteSpace(header) ? spec.Title : header, rows);
    }

    public static string FormatIndicatorValue(IReadOnlyList<double> values, int index)
    {
        // Out-of-range indices and non-finite values show EmptyText instead of a number.
        if (index < 0 || index >= values.Count || double.IsNaN(values[index]) || !double.IsFinite(values[index]))
        {
            return IndexMarketCandleCopyPresenter.EmptyText;
        }

        return values[index].ToString("0.00", CultureInfo.InvariantCulture);
    }

    public static string FormatIndicatorSignedValue(IReadOnlyList<double> values, int index)
    {
        if (index < 0 || index >= values.Count || double.IsNaN(values[index]) || !double.IsFinite(values[index]))
        {
            return IndexMarketCandleCopyPresenter.EmptyText;
        }

        return values[index].ToString("+0.00;-0.00;0.00", CultureInfo.InvariantCulture);
    }

    public static string BuildCompactOhlcLegend(IndexMarketOhlcBar bar)
        => IndexMarketCandleCopyPresenter.FormatOhlcCompact(bar.Open, bar.High, bar.Low, bar.Close);

    public static string BuildCompactMinuteLegend(double price, double avg)
        => IndexMarketCandleCopyPresenter.FormatLastAvg(price, avg);

    public static bool IsBarUp(IndexMarketOhlcBar bar)
    {
        // Compared with a positive PrevClose when there is one, otherwise with Open; equal values
        // count as up.
        if (bar.PrevClose > 0)
        {
            return bar.Close >= bar.PrevClose;
        }

        return bar.Close >= bar.Open;
    }

    /// <summary>
    /// Converts pixel Y to a value with Y 0 at max and plotHeight at min; e.g. height 200, min 10,
    /// max 20, y 50 gives ratio 0.75 and value 17.5. Y is clamped into the plot first.
    /// </summary>
    public static double ResolvePlotValueFromY(double y, double plotHeight, double min, double max)
    {
        if (plotHeight < 1 || max <= min)
        {
            // A plot under one pixel high or an empty value range yields max when it is positive,
            // else 0.
            return max > 0 ? max : 0;
        }

        var ratio = 1.0 - Math.Clamp(y, 0, plotHeight) / plotHeight;
        return min + ratio * (max - min);
    }

    /// <summary>
    /// Inverse of ResolvePlotValueFromY; value 17.5 on the same plot maps back to 200 - 0.75 * 200
    /// = 50.
    /// </summary>
    public static double ResolvePlotYFromValue(double value, double plotHeight, double min, double max)
    {
        if (plotHeight < 1)
        {
            return 0;
        }

        // The range is floored at 1e-9 so equal min and max do not divide by zero, and the result
        // is clamped into the plot height.
        var range = Math.Max(1e-9, max - min);
        return Math.Clamp(plotHeight - (value - min) / range * plotHeight, 0, plotHeight);
    }

    public static string FormatMainCrosshairAxisLabel(IndexMarketChartMode mode, double price, double? prevClose)
    {
        // A non-finite price gives an empty label; any other price is shown with two decimals in
        // the invariant culture.
        if (!double.IsFinite(price))
        {
            return string.Empty;
        }

        return price.ToString("0.00", CultureInfo.InvariantCulture);
    }

    public static string FormatSubCrosshairAxisLabel(IndexMarketSubIndicatorKind kind, double value)
    {
        return IndexMarketIndicatorEngine.FormatSubAxisValue(value, kind);
    }

    public static string BuildMinuteReadout(
        string tradeDay,
        int minuteKey,
        double price,
        double avg,
        double? prevClose,
        double volume,
        double amount = 0)
    {
        var change = prevClose is > 0 ? price - prevClose.Value : 0;
        var changePct = prevClose is > 0 ? change / prevClose.Value * 100 : 0;
        var dateLine = IndexMarketAxisPresenter.FormatCrosshairDate(tradeDay);
        var timeText = IndexMarketChartMapper.FormatMinuteKey(minuteKey);
        // The first line falls back to the time text alone when the date line is blank.
        ReadOnlySpan<string> lines =
        [
            string.IsNullOrWhiteSpace(dateLine) ? timeText : $"{dateLine} {timeText}",
            IndexMarketCandleCopyPresenter.FormatLast(price),
            IndexMarketCandleCopyPresenter.FormatAvg(avg),
            IndexMarketCandleCopyPresenter.FormatChange(change),
            IndexMarketCandleCopyPresenter.FormatPct(changePct),
            IndexMarketCandleCopyPresenter.FormatVolumeLabel(FormatVolume(volume)),
            amount > 0 ? IndexMarketCandleCopyPresenter.FormatAmountLabel(FormatAmount(amount)) : string.Empty,
        ];

        // When amount is not positive the last element is empty, and TrimEnd removes the trailing
        // newline it leaves.
        return string.Join(Environment.NewLine, lines).TrimEnd();
    }

    /// <summary>
    /// Values of 1e8 or more are divided by 1e8 and go to FormatYi, values of 10,000 or more are
    /// divided by 1e4 and go to FormatWan; e.g. 56,000 passes 5.6. Smaller and negative values
    /// print as whole numbers in the current culture.
    /// </summary>
    public static string FormatAmount(double amount)
    {
        if (amount >= 1e8)
        {
            return IndexMarketCandleCopyPresenter.FormatYi(amount / 1e8);
        }

        if (amount >= 10_000)
        {
            return IndexMarketCandleCopyPresenter.FormatWan(amount / 1e4);
        }

        return amount.ToString("0");
    }

    /// <summary>
    /// Uses the same thresholds and scaling as FormatAmount.
    /// </summary>
    public static string FormatVolume(double volume)
    {
        if (volume >= 1e8)
        {
            return IndexMarketCandleCopyPresenter.FormatYi(volume / 1e8);
        }

        if (volume >= 10_000)
        {
            return IndexMarketCandleCopyPresenter.FormatWan(volume / 1e4);
        }

        return volume.ToString("0");
    }

    public enum TipValueTone
    {
        Accent,
        UpDown,
        Cyan,
        White
    }

    public sealed record TipRow(string Label, string Value, TipValueTone Tone);

    /// <summary>
    /// Rows holds whatever list the caller passes in; MergeTipModels builds a new list only when
    /// both sides have rows.
    /// </summary>
    public sealed record TipModel(string Header, IReadOnlyList<TipRow> Rows);
}
