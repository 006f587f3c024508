namespace Mivarel.Presentation;

/// <summary>
/// Formats MA/EMA overlay values for the legend line (<c>MA3:1384.91</c>).
/// </summary>
public static class IndexMarketOverlayLegendValuePresenter
{
    public const string Empty = "---";

    /// <summary>
    /// <paramref name="series"/> is a full-window MA/EMA buffer (same length as the chart bar array).
    /// <paramref name="absoluteIndex"/> is an <b>absolute bar index</b>, NOT a window-local offset.
    /// Returns <see cref="Empty"/> when the index is out of range or the value is not finite.
    /// </summary>
    public static string FormatAt(double[]? series, int absoluteIndex)
    {
        // An absolute index past the buffer end, such as 120 for a 100-bar series, falls through
        // to the placeholder instead of throwing.
        if (series is null || absoluteIndex < 0 || absoluteIndex >= series.Length)
            return Empty;
        var v = series[absoluteIndex];
        // NaN or infinity, such as a leading MA slot, shows the placeholder rather than a number.
        if (!double.IsFinite(v))
            return Empty;
        // The format uses the current culture, so the decimal separator can differ by locale, for
        // example 1384,91.
        return v.ToString("0.00");
    }

    /// <summary>
    /// Returns <see langword="false"/> for an empty chart, a non-positive period, or an
    /// out-of-range absolute index.
    /// </summary>
    public static bool CanFormatAt(int barsCount, int absoluteIndex, int period) =>
        barsCount > 0 && period > 0 &&
        absoluteIndex >= 0 && absoluteIndex < barsCount;
}
