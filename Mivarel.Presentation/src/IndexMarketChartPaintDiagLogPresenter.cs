/*
 * Builds one-line diagnostic text for chart painting as space-separated key=value pairs, formatted
 * with the invariant culture so numbers always use a dot decimal separator whatever the user's
 * locale. Booleans are written as 1 or 0 to keep lines short and easy to search.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>K 线绘制诊断文案（主图/绿线/池化）；WinForms 输出 Trace 作 <c>IndexMarketChartPaintDiag.Trace</c>。</summary>
public static class IndexMarketChartPaintDiagLogPresenter
{
    public static string BuildStep(
        string step,
        string code,
        string periodKind,
        string dataFamily,
        string chartMode,
        bool isIntradayLine,
        bool isGoldOil,
        int minuteCount,
        int dailyBarCount,
        string? extra = null)
    {
        // A null, empty or whitespace-only extra adds nothing. Otherwise it is trimmed and joined
        // with one space, so the line never ends in a stray space.
        var suffix = string.IsNullOrWhiteSpace(extra) ? string.Empty : " " + extra.Trim();
        return string.Create(
            CultureInfo.InvariantCulture,
            $"step={step} code={code} period={periodKind} family={dataFamily} mode={chartMode} intradayLine={(isIntradayLine ? 1 : 0)} goldOil={(isGoldOil ? 1 : 0)} minuteN={minuteCount} dailyN={dailyBarCount}{suffix}");
    }

    /// <summary>
    /// Prices keep at most four decimals and drop trailing zeros, so an open of 3012.50 prints as
    /// O=3012.5. The label is prefixed with no separator.
    /// </summary>
    public static string FormatSampleOhlc(string label, double open, double high, double low, double close) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"{label}O={open:0.####}|H={high:0.####}|L={low:0.####}|C={close:0.####}");

    public static string FormatPriceLineState(bool visible, bool hasData, bool hasFill) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"priceLine vis={(visible ? 1 : 0)} data={(hasData ? 1 : 0)} fill={(hasFill ? 1 : 0)}");

    /// <summary>
    /// Body heights are rounded to two decimals and shown as a min..max range.
    /// </summary>
    public static string FormatCandleViewportStats(
        int candleCount,
        double minBodyHeight,
        double maxBodyHeight,
        int tickLikeCount,
        bool overlayFillCleared) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"candles={candleCount} bodyH={minBodyHeight:0.##}..{maxBodyHeight:0.##} tickLike={tickLikeCount} overlayFillCleared={(overlayFillCleared ? 1 : 0)}");
}
