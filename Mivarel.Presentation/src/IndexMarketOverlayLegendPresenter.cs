/*
 * Builds one pipe-separated text key for the overlay legend from the chart mode, the daily bar
 * count, the MA and EMA series settings and the Bollinger settings. MapSeries turns an item count
 * and a projection into the series arrays that Build and AppendSeries consume. Because list
 * positions are written into the key, reordering series changes it.
 */
using System.Globalization;
using System.Text;

namespace Mivarel.Presentation;

/// <summary>
/// Stable overlay legend key for the index market style cache; the builder writes into a caller-owned
/// <see cref="StringBuilder"/> to avoid per-tick concatenation / LINQ.
/// </summary>
public readonly record struct IndexMarketOverlaySeriesKeyPart(
    int Period,
    int ColorIndex,
    double LineWidth,
    double Opacity,
    int LineStyle,
    bool Visible);

public static class IndexMarketOverlayLegendStructurePresenter
{
    public static string Build(
        IndexMarketChartMode chartMode,
        int dailyBarCount,
        IReadOnlyList<IndexMarketOverlaySeriesKeyPart> maSeries,
        IReadOnlyList<IndexMarketOverlaySeriesKeyPart> emaSeries,
        bool bollEnabled,
        int bollPeriod,
        double bollMultiplier,
        bool bollVisible)
    {
        ArgumentNullException.ThrowIfNull(maSeries);
        ArgumentNullException.ThrowIfNull(emaSeries);

        var sb = new StringBuilder(96);
        // An empty list still appends nothing, so with both series lists empty and Bollinger off
        // the key is only mode and bar count.
        sb.Append(chartMode).Append('|').Append(dailyBarCount);
        AppendSeries(sb, "M", maSeries);
        AppendSeries(sb, "E", emaSeries);
        // When disabled, Bollinger period and multiplier are left out, so changing them does not
        // change the key. For period 20, multiplier 2.5 and visible, this appends "|B20:2.5:1"; a
        // multiplier of 2.0 prints as "2".
        if (bollEnabled)
            sb.Append("|B").Append(bollPeriod).Append(':')
              .Append(bollMultiplier.ToString("0.##", CultureInfo.InvariantCulture)).Append(':')
              .Append(bollVisible ? 1 : 0);

        return sb.ToString();
    }

    public static void AppendSeries(
        StringBuilder sb,
        string prefix,
        IReadOnlyList<IndexMarketOverlaySeriesKeyPart> seriesList)
    {
        ArgumentNullException.ThrowIfNull(sb);
        ArgumentNullException.ThrowIfNull(prefix);
        ArgumentNullException.ThrowIfNull(seriesList);

        for (var i = 0; i < seriesList.Count; i++)
        {
            var item = seriesList[i];
            // For example, the first MA series writes "|M0:" followed by its six fields; the
            // booleans print as 1 or 0.
            sb.Append('|').Append(prefix).Append(i).Append(':')
              .Append(item.Period).Append(':')
              .Append(item.ColorIndex).Append(':')
              .Append(item.LineWidth).Append(':')
              .Append(item.Opacity).Append(':')
              .Append(item.LineStyle).Append(':')
              .Append(item.Visible ? 1 : 0);
        }
    }

    public static IndexMarketOverlaySeriesKeyPart[] MapSeries(
        int count,
        Func<int, IndexMarketOverlaySeriesKeyPart> project)
    {
        ArgumentNullException.ThrowIfNull(project);
        if (count < 0) throw new ArgumentOutOfRangeException(nameof(count));
        // Zero returns the shared empty array without calling the projection.
        if (count == 0) return Array.Empty<IndexMarketOverlaySeriesKeyPart>();

        var arr = new IndexMarketOverlaySeriesKeyPart[count];
        for (var i = 0; i < count; i++) arr[i] = project(i);
        return arr;
    }
}
