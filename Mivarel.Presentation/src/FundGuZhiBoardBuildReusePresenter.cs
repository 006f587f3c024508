/*
 * Helpers for refreshing an existing estimate-board snapshot without rebuilding its rows.
 * FormatHeader builds the header the same way FundGuZhiBoardPresenter.Build does.
 * WithUpdatedHeaderTime reuses FormatHeader to patch only the header, date and time of a cached
 * snapshot.
 */
using Mivarel.Application.Funds;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 估值板构建复用纯逻辑（与 Android FundGuZhiBoardBuildReusePresenter 对齐）。
/// </summary>
public static class FundGuZhiBoardBuildReusePresenter
{
    public static string FormatHeader(int guZhiDate, string guZhiTime)
    {
        var dateLegacy = FormatLegacyDate(guZhiDate);
        var timePart = FundGuZhiDisplayRules.FormatBoardHeaderTime(guZhiTime);
        // Values below 19000101 become "---". Only values strictly above the threshold go through
        // the board date formatter, so exactly 19000101 keeps the plain dashed text.
        var dateDisplay = guZhiDate > 19_000_101 && !string.Equals(dateLegacy, "---", StringComparison.Ordinal)
            ? LegacyBoardStatusTextPresenter.FormatBoardDate(dateLegacy)
            : dateLegacy;
        // The time is appended after a space only when the formatted time part is non-blank.
        return string.IsNullOrWhiteSpace(timePart)
            ? dateDisplay
            : dateDisplay + " " + timePart;
    }

    public static FundGuZhiBoardSnapshot WithUpdatedHeaderTime(
        FundGuZhiBoardSnapshot cached,
        int guZhiDate,
        string guZhiTime)
    {
        ArgumentNullException.ThrowIfNull(cached);
        // A null time is stored as empty, so a later call with null still compares equal to the
        // cached value.
        var time = guZhiTime ?? string.Empty;
        // The same instance comes back only when the date and time match and a header already
        // exists. Otherwise a record copy carries the new header and fields while every other
        // member stays shared.
        if (cached.GuZhiDate == guZhiDate
            && string.Equals(cached.GuZhiTime, time, StringComparison.Ordinal)
            && !string.IsNullOrEmpty(cached.HeaderText))
        {
            return cached;
        }

        return cached with
        {
            HeaderText = FormatHeader(guZhiDate, time),
            GuZhiDate = guZhiDate,
            GuZhiTime = time,
        };
    }

    /// <summary>
    /// Returns true when the two times differ; null and empty count as equal, and the comparison is
    /// ordinal.
    /// </summary>
    public static bool IsTimeOnlyChange(string previousTime, string nextTime) =>
        !string.Equals(
            previousTime ?? string.Empty,
            nextTime ?? string.Empty,
            StringComparison.Ordinal);

    private static string FormatLegacyDate(int yyyymmdd)
    {
        if (yyyymmdd < 19_000_101)
        {
            return "---";
        }

        var year = yyyymmdd / 10_000;
        var month = yyyymmdd / 100 % 100;
        var day = yyyymmdd % 100;
        return year.ToString("D4") + "-" + month.ToString("D2") + "-" + day.ToString("D2");
    }
}
