/*
 * Picks the scalar values for one hovered point of an intraday series, and merges a date part and
 * a time part into one header string. Resolve reads the price directly and takes every other field
 * through AtOrDefault. So only the price list must cover the hover index, and a shorter companion
 * list gives a fallback value instead of throwing.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 分时 tooltip 顶行标量解析（码头与 MAUI 共用；与前端 resolveIndexMarketMinuteTipScalars 对齐）。
/// </summary>
public static class IndexMarketMinuteTipScalarsPresenter
{
    public readonly record struct Scalars(int MinuteKey, double Price, double Avg, double Volume, double Amount);

    public static double AtOrDefault(IReadOnlyList<double> values, int index, double fallback)
    {
        ArgumentNullException.ThrowIfNull(values);
        return index < 0 || index >= values.Count ? fallback : values[index];
    }

    public static int AtOrDefault(IReadOnlyList<int> values, int index, int fallback)
    {
        ArgumentNullException.ThrowIfNull(values);
        return index < 0 || index >= values.Count ? fallback : values[index];
    }

    public static Scalars Resolve(
        int hoverIndex,
        IReadOnlyList<double> prices,
        IReadOnlyList<double> avgs,
        IReadOnlyList<double> volumes,
        IReadOnlyList<double> amounts,
        IReadOnlyList<int> keys)
    {
        ArgumentNullException.ThrowIfNull(prices);
        ArgumentNullException.ThrowIfNull(avgs);
        ArgumentNullException.ThrowIfNull(volumes);
        ArgumentNullException.ThrowIfNull(amounts);
        ArgumentNullException.ThrowIfNull(keys);

        // Price is the only field indexed directly, so a hoverIndex outside prices throws. The
        // price is also the fallback for a missing average, while a missing key, volume or amount
        // gives 0.
        var price = prices[hoverIndex];
        return new Scalars(
            AtOrDefault(keys, hoverIndex, 0),
            price,
            AtOrDefault(avgs, hoverIndex, price),
            AtOrDefault(volumes, hoverIndex, 0d),
            AtOrDefault(amounts, hoverIndex, 0d));
    }

    public static string MergeHeader(string? datePart, string? timePart)
    {
        var datePresent = !string.IsNullOrWhiteSpace(datePart);
        var timePresent = !string.IsNullOrWhiteSpace(timePart);
        // Parts that are null or whitespace count as absent. Two present parts are joined by one
        // space, one present part is returned trimmed, and none gives an empty string.
        return datePresent && timePresent
            ? $"{datePart!.Trim()} {timePart!.Trim()}"
            : datePresent
                ? datePart!.Trim()
                : timePresent
                    ? timePart!.Trim()
                    : string.Empty;
    }
}
