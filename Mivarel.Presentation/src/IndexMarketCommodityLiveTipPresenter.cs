/*
 * Merges a live gold or oil quote into the tail of a minute series held as parallel arrays:
 * closes, opens, highs, lows, hhmm minute keys and trade dates. TryApplyLiveToMinuteSeries
 * compares the Shanghai clock's minute key and date with the last bar through IsStrictlyAfter.
 * When the clock is strictly later, it appends a bar that opens at the previous close. Otherwise
 * it hands off to TryExpandLastMinuteOhlc to stretch the last bar. Results are always new arrays
 * and the inputs are only read; a false return means nothing changed, so callers keep their
 * current arrays.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 黄金/原油：全局 SinaQuoteClient 命中时，把「当前周期最后一根 K 的收盘」刷到最新价，
/// 让使用者看到图表上那根 K 与本机时间同步推进。
/// </summary>
public static class IndexMarketCommodityLiveTipPresenter
{
    /// <summary>黄金/原油分钟周期尾价门控（表现层判定：是黄金/原油 且为商品分钟周期）。</summary>
    public static bool ShouldApply(string? code, IndexMarketPeriodKind kind)
        => IndexMarketCommodityTfPresenter.IsGoldOrOilCode(code)
           && IndexMarketCommodityTfPresenter.IsCommodityMinuteTf(kind);

    /// <summary>把上海壁钟（或任意北京钟视图）折成「hmm」数字键：9 点 35 分→935。</summary>
    public static int ToMinuteKey(DateTime shanghaiClock)
        => shanghaiClock.Hour * 100 + shanghaiClock.Minute;

    /// <summary>把上海壁钟折叠为 yyyy-MM-dd 交易日文本。</summary>
    public static string ToTradeDate(DateTime shanghaiClock)
        => shanghaiClock.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

    /// <summary>
    /// 计算新三联（price / minuteKeys / tradeDates）：
    /// - 当前时刻严格晚于末根（两侧交易日均有时先比交易日，同日比分钟键）时追加一根；
    /// - 同交易日（或缺交易日）同分钟、或当前时刻不晚于末根时：只扩末根 H/L 与收盘价到 livePrice；
    /// - 入参 prices/minuteKeys 给空时保守返回 false（调用方可保留旧三联）。
    /// </summary>
    public static bool TryApplyLiveToMinuteSeries(
        double livePrice,
        DateTime shanghaiNow,
        IReadOnlyList<double> prices,
        IReadOnlyList<double> opens,
        IReadOnlyList<double> highs,
        IReadOnlyList<double> lows,
        IReadOnlyList<int> minuteKeys,
        IReadOnlyList<string>? tradeDates,
        out double[] nextPrices,
        out double[] nextOpens,
        out double[] nextHighs,
        out double[] nextLows,
        out int[] nextKeys,
        out string[] nextTradeDates)
    {
        // Outputs start empty, so every false return leaves them as empty arrays rather than
        // unassigned.
        nextPrices = Array.Empty<double>();
        nextOpens = Array.Empty<double>();
        nextHighs = Array.Empty<double>();
        nextLows = Array.Empty<double>();
        nextKeys = Array.Empty<int>();
        nextTradeDates = Array.Empty<string>();

        // The check `!(livePrice > 0)` also rejects NaN, because any comparison with NaN is false.
        if (!(livePrice > 0) || prices is null || prices.Count == 0 || minuteKeys is null || minuteKeys.Count == 0)
        {
            return false;
        }

        // Closes and minute keys must line up one to one. Opens, highs, lows and dates are used
        // only when their length matches as well.
        if (prices.Count != minuteKeys.Count)
        {
            return false;
        }

        var lastIdx = minuteKeys.Count - 1;
        var tipKey = minuteKeys[lastIdx];
        // Trade dates count only when their length matches the closes. Otherwise the tip date is
        // empty and the comparison falls back to minute keys alone.
        var tipDate = tradeDates is not null && tradeDates.Count == prices.Count
            ? tradeDates[^1]?.Trim() ?? string.Empty
            : string.Empty;
        var nowKey = ToMinuteKey(shanghaiNow);
        var nowDate = ToTradeDate(shanghaiNow);
        // A bar is appended only when the tip is not the same minute on the same (or unknown) date
        // and the clock is strictly later. For example, tip key 935 and a clock of 14:36 on the
        // same date gives 1436 > 935, so a bar is appended; a clock of 9:35 falls through to the
        // expand branch.
        if (!(tipKey == nowKey &&
              (string.IsNullOrEmpty(tipDate) || string.Equals(tipDate, nowDate, StringComparison.Ordinal))) &&
            IsStrictlyAfter(tipDate, tipKey, nowDate, nowKey))
        {
            var lastClose = prices[^1];
            var n = prices.Count + 1;
            nextPrices = new double[n];
            nextOpens = new double[n];
            nextHighs = new double[n];
            nextLows = new double[n];
            nextKeys = new int[n];
            nextTradeDates = new string[n];

            // Missing or misaligned open/high/low arrays are rebuilt from the closes, which gives
            // flat candles at the close.
            var nextOpensArr = CloneOrFillOpens(opens, prices);
            var nextHighsArr = highs is not null && highs.Count == prices.Count
                ? highs.ToArray()
                : prices.ToArray();
            var nextLowsArr = lows is not null && lows.Count == prices.Count
                ? lows.ToArray()
                : prices.ToArray();

            for (var i = 0; i < prices.Count; i++)
            {
                nextPrices[i] = prices[i];
                // Non-positive entries are treated as missing and replaced by that bar's close.
                nextOpens[i] = nextOpensArr[i] > 0 ? nextOpensArr[i] : prices[i];
                nextHighs[i] = nextHighsArr[i] > 0 ? nextHighsArr[i] : prices[i];
                nextLows[i] = nextLowsArr[i] > 0 ? nextLowsArr[i] : prices[i];
                nextKeys[i] = minuteKeys[i];
                // Without aligned trade dates, every copied bar gets the tip date, which is always
                // empty in that case.
                nextTradeDates[i] = tradeDates is not null && tradeDates.Count == prices.Count
                    ? tradeDates[i] ?? string.Empty
                    : tipDate;
            }

            var li = n - 1;
            nextPrices[li] = livePrice;
            // The new bar opens at the previous close, or at the live price if that close is not
            // positive. Its high and low span only the open and the live price: previous close
            // 2300 and live 2305 give O=2300, H=2305, L=2300, C=2305.
            nextOpens[li] = lastClose > 0 ? lastClose : livePrice;
            nextHighs[li] = Math.Max(nextOpens[li], livePrice);
            nextLows[li] = Math.Min(nextOpens[li], livePrice);
            nextKeys[li] = nowKey;
            nextTradeDates[li] = nowDate;
            return true;
        }

        // Reached when the clock is in the tip's minute or not later than it. A false here means
        // the live price changes nothing, so all outputs stay empty.
        if (!TryExpandLastMinuteOhlc(livePrice, prices, highs, lows, out nextPrices, out nextHighs, out nextLows))
        {
            return false;
        }

        // Only closes, highs and lows change in this branch; opens, keys and dates are copied as
        // they are.
        nextOpens = CloneOrFillOpens(opens, prices);
        nextKeys = minuteKeys.ToArray();
        nextTradeDates = CloneTradeDates(tradeDates, prices.Count, tipDate);
        return true;
    }

    /// <summary>
    /// 不追加新 K 时，把末根的 H/L 与收盘价扩到 <paramref name="livePrice"/>。
    /// </summary>
    public static bool TryExpandLastMinuteOhlc(
        double livePrice,
        IReadOnlyList<double> prices,
        IReadOnlyList<double> highs,
        IReadOnlyList<double> lows,
        out double[] nextPrices,
        out double[] nextHighs,
        out double[] nextLows)
    {
        nextPrices = Array.Empty<double>();
        nextHighs = Array.Empty<double>();
        nextLows = Array.Empty<double>();

        // Unlike its caller, this method does not look at minute keys; it needs only the closes.
        if (!(livePrice > 0) || prices is null || prices.Count == 0)
        {
            return false;
        }

        var lastIdx = prices.Count - 1;
        var lastClose = prices[lastIdx];
        // A non-positive last close gives no base to expand from.
        if (!(lastClose > 0))
        {
            return false;
        }

        // The stored high or low is used only if it is aligned and positive; otherwise the close
        // stands in. For example, H=10.5, L=10.1 and a live price of 10.7 give H=10.7, L=10.1 and
        // a close of 10.7.
        var lastHigh = highs is not null && highs.Count == prices.Count && highs[lastIdx] > 0
            ? highs[lastIdx]
            : lastClose;
        var lastLow = lows is not null && lows.Count == prices.Count && lows[lastIdx] > 0
            ? lows[lastIdx]
            : lastClose;

        var high = Math.Max(lastHigh, livePrice);
        var low = Math.Min(lastLow, livePrice);

        // If close, high and low all stay within 1e-9 of their old values, the method returns
        // false, so an unchanged tick yields no new arrays.
        if (AreClose(lastClose, livePrice) && AreClose(lastHigh, high) && AreClose(lastLow, low))
        {
            return false;
        }

        nextPrices = prices.ToArray();
        // Missing or misaligned highs and lows are rebuilt from the closes for every bar.
        nextHighs = highs is not null && highs.Count == prices.Count ? highs.ToArray() : prices.ToArray();
        nextLows = lows is not null && lows.Count == prices.Count ? lows.ToArray() : prices.ToArray();
        if (highs is null || highs.Count != prices.Count)
        {
            for (var i = 0; i < prices.Count; i++)
            {
                nextHighs[i] = prices[i];
            }
        }

        if (lows is null || lows.Count != prices.Count)
        {
            for (var i = 0; i < prices.Count; i++)
            {
                nextLows[i] = prices[i];
            }
        }

        nextPrices[lastIdx] = livePrice;
        nextHighs[lastIdx] = high;
        nextLows[lastIdx] = low;
        return true;
    }

    /// <summary>
    /// 当前时刻是否严格晚于末根：两侧交易日均非空时先比交易日，
    /// 同一交易日（或缺交易日）时比分钟键。
    /// </summary>
    public static bool IsStrictlyAfter(string? tipDate, int tipKey, string nowDate, int nowKey)
    {
        // Dates decide only when both are present. When the dates are equal or either one is
        // missing, the minute keys decide.
        if (!string.IsNullOrEmpty(tipDate) && !string.IsNullOrEmpty(nowDate))
        {
            // 交易日期串「yyyy-MM-dd」可直接按序比较。
            var cmp = string.CompareOrdinal(nowDate, tipDate);
            if (cmp > 0)
            {
                return true;
            }

            if (cmp < 0)
            {
                return false;
            }
        }

        // On the same date, tip 1459 and now 1500 give true. With dates missing, 00:05 (key 5)
        // against tip 2359 gives false.
        return nowKey > tipKey;
    }

    private static double[] CloneOrFillOpens(IReadOnlyList<double>? opens, IReadOnlyList<double> prices)
    {
        if (opens is not null && opens.Count == prices.Count)
        {
            return opens.ToArray();
        }

        return prices.ToArray();
    }

    private static string[] CloneTradeDates(IReadOnlyList<string>? tradeDates, int count, string fallback)
    {
        var result = new string[count];
        for (var i = 0; i < count; i++)
        {
            // Dates are copied per bar only when aligned; otherwise every entry gets the fallback.
            // Null entries become empty strings.
            result[i] = tradeDates is not null && tradeDates.Count == count ? tradeDates[i] ?? string.Empty : fallback;
        }

        return result;
    }

    /// <summary>
    /// An absolute tolerance of 1e-9 treats prices that differ only by floating-point noise as
    /// equal.
    /// </summary>
    private static bool AreClose(double left, double right) => Math.Abs(left - right) < 1e-9;
}
