/*
 * Turns a fund's NAV history rows into the rows of the detail page's NAV list. Rows with a usable
 * date are ordered newest first and capped at MaxRows. Each row's day change and percent rise are
 * computed against the next older row. When that comparison can't be made, the row's own rise
 * texts are reused. If those texts are blank or start with the adjusted-NAV prefix, "---" is shown
 * instead. The signed numeric values go to FundDetailMfcSignedColorPresenter to pick the change
 * and rise colors.
 */
using System.Globalization;
using Mivarel.Application;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>基金详情右侧「净值列表」表头与数据行展示。</summary>
public static class FundDetailNavListPresenter
{
    public const int MaxRows = 120;
    public const string DateColorHex = "#C0C0C0";
    public const string HeaderColorHex = "#D8D800";
    public const string NavColorHex = "#FFFFFF";

    /// <summary>基金详情右侧「净值列表」首行选中字色。</summary>
    public const string SelectionColorHex = "#993300";

    public static IReadOnlyList<FundDetailNavListItem> FromHistoryRows(
        IReadOnlyList<NavBoardRow> rows)
    {
        ArgumentNullException.ThrowIfNull(rows);
        // Dates are compared as ordinal strings, so newest-first order holds only for fixed-width,
        // zero-padded dates such as yyyy-MM-dd. One row beyond MaxRows is kept so that the oldest
        // displayed row still has an older row to compare with.
        var ordered = rows
            .Where(row => !string.IsNullOrWhiteSpace(row.LatestDate) && row.LatestDate != "---")
            .OrderByDescending(row => row.LatestDate, StringComparer.Ordinal)
            .Take(MaxRows + 1)
            .ToArray();
        var take = Math.Min(ordered.Length, MaxRows);
        var list = new List<FundDetailNavListItem>(take);
        for (var i = 0; i < take; i++)
        {
            var row = ordered[i];
            // The next element is the older report. For the last displayed row it is
            // ordered[MaxRows] when more than MaxRows dated rows exist; otherwise null, which
            // sends the row to the fallback.
            var prevRow = i + 1 < ordered.Length ? ordered[i + 1] : null;
            ResolveDayCompare(row, prevRow, out var change, out var rise, out var changeSigned, out var riseSigned);
            list.Add(new FundDetailNavListItem(
                Blank(row.LatestDate),
                Blank(row.LatestNav),
                Blank(row.AccNav),
                change,
                FundDetailMfcSignedColorPresenter.ResolveBrushHex(change, changeSigned),
                rise,
                FundDetailMfcSignedColorPresenter.ResolveBrushHex(rise, riseSigned)));
        }

        return list;
    }

    /// <summary>本日单位净值 − 前一上报日单位净值。</summary>
    private static void ResolveDayCompare(
        NavBoardRow row,
        NavBoardRow? prevRow,
        out string dayChangeText,
        out string dayRiseText,
        out double changeSigned,
        out double riseSigned)
    {
        // A zero previous NAV is skipped because decimal division by zero throws. Example: current
        // 1.0500 and previous 1.0000 give a change of 0.0500 and a rise of 5.00%.
        if (prevRow != null
            && TryParseNav(row.LatestNav, out var current)
            && TryParseNav(prevRow.LatestNav, out var previous)
            && previous != 0m)
        {
            var changeDecimal = current - previous;
            // Computed in decimal so the four-place change and two-place percent come from exact
            // values; they become double only for the color sign.
            var riseDecimal = changeDecimal / previous * 100m;
            dayChangeText = FormatNavDelta(changeDecimal);
            dayRiseText = FormatPercent(riseDecimal);
            changeSigned = (double)changeDecimal;
            riseSigned = (double)riseDecimal;
            return;
        }

        // Fallback: the row's own rise texts, used only when both are present.
        var change = Blank(row.RiseText);
        var rise = Blank(row.RisePctText);
        if (change != "---"
            && rise != "---"
            && !change.StartsWith(FundDetailPeerFundsCopyPresenter.AdjNavPrefix, StringComparison.Ordinal))
        {
            dayChangeText = change;
            dayRiseText = rise;
            changeSigned = TryParseSignedNumber(dayChangeText);
            riseSigned = TryParseSignedPercent(dayRiseText);
            return;
        }

        // Zero signs give the neutral color for the dashes.
        dayChangeText = "---";
        dayRiseText = "---";
        changeSigned = 0;
        riseSigned = 0;
    }

    private static bool TryParseNav(string? text, out decimal parsed)
    {
        parsed = 0;
        if (string.IsNullOrWhiteSpace(text) || text.Contains("---", StringComparison.Ordinal))
        {
            return false;
        }

        // Full-width plus and minus become ASCII so TryParse accepts them, e.g. "－0.0123" parses
        // to -0.0123. Thousands separators and exponents are rejected.
        return decimal.TryParse(
            text.Trim().Replace("＋", "+", StringComparison.Ordinal).Replace("－", "-", StringComparison.Ordinal),
            NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
            CultureInfo.InvariantCulture,
            out parsed);
    }

    private static string FormatNavDelta(decimal value) =>
        value.ToString("0.0000", CultureInfo.InvariantCulture);

    private static string FormatPercent(decimal value) =>
        value.ToString("0.00", CultureInfo.InvariantCulture) + "%";

    /// <summary>
    /// Returns 0 on failure, which colors the text the same as an unchanged value.
    /// </summary>
    private static double TryParseSignedNumber(string value)
    {
        if (string.IsNullOrWhiteSpace(value) || value.Contains("---", StringComparison.Ordinal))
        {
            return 0;
        }

        return double.TryParse(
            value.Trim().Replace("＋", "+", StringComparison.Ordinal).Replace("－", "-", StringComparison.Ordinal),
            NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
            CultureInfo.InvariantCulture,
            out var parsed)
            ? parsed
            : 0;
    }

    private static double TryParseSignedPercent(string value)
    {
        if (string.IsNullOrWhiteSpace(value) || value.Contains("---", StringComparison.Ordinal))
        {
            return 0;
        }

        // "+1.25%" becomes "+1.25" and then 1.25.
        var trimmed = value.Trim().Replace("%", string.Empty, StringComparison.Ordinal);
        return TryParseSignedNumber(trimmed);
    }

    private static string Blank(string? text) =>
        string.IsNullOrWhiteSpace(text) ? "---" : text.Trim();

    private static string FirstNonEmpty(params string?[] values)
    {
        foreach (var value in values)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                return value.Trim();
            }
        }

        return "---";
    }
}
