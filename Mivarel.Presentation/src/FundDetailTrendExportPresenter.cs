/*
 * Builds the file name and the CSV text for exporting the visible part of a trend chart. BuildCsv
 * writes a leading U+FEFF, a block of "# key,value" metadata lines, a header row, and then one row
 * for each visible point. Each row pairs the entries with the same index in dates and values.
 */
using System.Text;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class FundDetailTrendExportCopyPresenter
{
    public static string DefaultTitle => UiMessages.Get(
        "FundDetailTrendExportDefaultTitle",
        "净值走势图");
}

public static class FundDetailTrendExportPresenter
{
    /// <summary>
    /// A blank code becomes "unknown"; the timestamp is local to the offset given, e.g.
    /// zendavik_trend_510300_20240105_093000.csv.
    /// </summary>
    public static string BuildFileName(string? fundCode, DateTimeOffset now)
    {
        var code = string.IsNullOrWhiteSpace(fundCode) ? "unknown" : fundCode.Trim();
        return string.Create(System.Globalization.CultureInfo.InvariantCulture, $"zendavik_trend_{code}_{now:yyyyMMdd_HHmmss}.csv");
    }

    public static string BuildCsv(
        string? title,
        IReadOnlyList<DateTime> dates,
        IReadOnlyList<double> values,
        int visibleStart,
        int visibleEnd,
        FundDetailTrendStatArea? statArea,
        DateTimeOffset createdAt)
    {
        ArgumentNullException.ThrowIfNull(dates);
        ArgumentNullException.ThrowIfNull(values);
        // With no values there is no file content at all, not even the header.
        if (values.Count == 0)
            return string.Empty;

        // Both ends are clamped to valid indices and end is kept at or after start. For example, 5
        // values with visibleStart -3 and visibleEnd 10 export indices 0 to 4, and visible_count
        // is 5.
        var start = Math.Clamp(visibleStart, 0, values.Count - 1);
        var end = Math.Clamp(visibleEnd, start, values.Count - 1);
        var safeTitle = string.IsNullOrWhiteSpace(title)
            ? FundDetailTrendExportCopyPresenter.DefaultTitle
            : title.Trim();

        var sb = new StringBuilder();
        sb.Append('\uFEFF');
        sb.AppendLine($"# title,{CsvEscape(safeTitle)}");
        // The creation time is converted to UTC and written with a Z suffix.
        sb.AppendLine($"# created_at,{createdAt.UtcDateTime.ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture)}");
        sb.AppendLine($"# visible_start_index,{start.ToString(System.Globalization.CultureInfo.InvariantCulture)}");
        sb.AppendLine($"# visible_end_index,{end.ToString(System.Globalization.CultureInfo.InvariantCulture)}");
        sb.AppendLine($"# visible_count,{(end - start + 1).ToString(System.Globalization.CultureInfo.InvariantCulture)}");
        // The stat area indices are written as given, without clamping them to the exported range.
        if (statArea.HasValue)
        {
            sb.AppendLine($"# stat_area_start_index,{statArea.Value.StartIndex.ToString(System.Globalization.CultureInfo.InvariantCulture)}");
            sb.AppendLine($"# stat_area_end_index,{statArea.Value.EndIndex.ToString(System.Globalization.CultureInfo.InvariantCulture)}");
        }

        sb.AppendLine("trade_date,adjusted_nav");
        // 导出范围遵循当前可视窗口（start~end）。
        for (int i = start; i <= end; i++)
        {
            var date = i < dates.Count ? dates[i] : DateTime.Today;
            sb.Append(date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));
            sb.Append(',');
            // Values use invariant culture with six fixed decimals, so the decimal separator is
            // always a dot.
            sb.AppendLine(values[i].ToString("0.000000", System.Globalization.CultureInfo.InvariantCulture));
        }

        return sb.ToString();
    }

    private static string CsvEscape(string value)
    {
        // Only the title passes through here. Text containing a comma, quote or line break is
        // wrapped in quotes with inner quotes doubled, e.g. a"b,c becomes "a""b,c".
        if (value.Contains(',') || value.Contains('"') || value.Contains('\n') || value.Contains('\r'))
            return "\"" + value.Replace("\"", "\"\"", StringComparison.Ordinal) + "\"";
        return value;
    }
}
