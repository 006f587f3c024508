using System;
using Mivarel.Application;

namespace Mivarel.Presentation;

/// <summary>
/// Floating compare dock value object.
/// Each field holds the pre-formatted UI text already displayed by the bound
/// `NavBoardRow`.
/// </summary>
public readonly record struct NavBoardCompareColumns(
    string WeekRiseText,
    string WeekRankText,
    string MonthRiseText,
    string MonthRankText,
    string QuarterRiseText,
    string QuarterRankText,
    string HalfYearRiseText,
    string HalfYearRankText,
    string YearRiseText,
    string YearRankText,
    string ThisYearRiseText,
    string ThisYearRankText,
    string TwoYearRiseText,
    string TwoYearRankText,
    string ThreeYearRiseText,
    string ThreeYearRankText,
    string FiveYearRiseText,
    string FiveYearRankText,
    string SinceInceptionRiseText,
    string SinceInceptionRankText)
{
    /// <summary>
    /// Build a column snapshot from a `NavBoardRow`. Reuses the
    /// already-rendered text fields verbatim so the floating dock shows the
    /// same text as the main grid.
    /// </summary>
    public static NavBoardCompareColumns From(NavBoardRow row)
    {
        // Null fails here rather than on the first field read. Fields of a non-null row are copied
        // as they are, nulls included.
        ArgumentNullException.ThrowIfNull(row);

        // Named arguments keep each period's rise and rank text paired with the right parameter.
        // Reordering the record's positional parameters cannot silently swap columns, because
        // twenty same-typed strings would compile in any order.
        return new NavBoardCompareColumns(
            WeekRiseText: row.WeekRiseText,
            WeekRankText: row.WeekRankText,
            MonthRiseText: row.MonthRiseText,
            MonthRankText: row.MonthRankText,
            QuarterRiseText: row.QuarterRiseText,
            QuarterRankText: row.QuarterRankText,
            HalfYearRiseText: row.HalfYearRiseText,
            HalfYearRankText: row.HalfYearRankText,
            YearRiseText: row.YearRiseText,
            YearRankText: row.YearRankText,
            ThisYearRiseText: row.ThisYearRiseText,
            ThisYearRankText: row.ThisYearRankText,
            TwoYearRiseText: row.TwoYearRiseText,
            TwoYearRankText: row.TwoYearRankText,
            ThreeYearRiseText: row.ThreeYearRiseText,
            ThreeYearRankText: row.ThreeYearRankText,
            FiveYearRiseText: row.FiveYearRiseText,
            FiveYearRankText: row.FiveYearRankText,
            SinceInceptionRiseText: row.SinceInceptionRiseText,
            SinceInceptionRankText: row.SinceInceptionRankText);
    }

    /// <summary>
    /// True when at least one of the column rise strings holds text other
    /// than blank or a placeholder.
    /// </summary>
    public bool HasAnyFilledRise =>
        IsFilled(WeekRiseText)
        || IsFilled(MonthRiseText)
        || IsFilled(QuarterRiseText)
        || IsFilled(HalfYearRiseText)
        || IsFilled(YearRiseText)
        || IsFilled(ThisYearRiseText)
        || IsFilled(TwoYearRiseText)
        || IsFilled(ThreeYearRiseText)
        || IsFilled(FiveYearRiseText)
        || IsFilled(SinceInceptionRiseText);

    /// <summary>
    /// Only "---" and "--" count as placeholders, compared ordinally. A single "-" or a dash with
    /// spaces around it counts as filled, and so does a rank-style text like "12/300" in a rise
    /// field. Null, empty and whitespace-only texts count as unfilled, so a default instance
    /// reports no filled rise.
    /// </summary>
    private static bool IsFilled(string text) =>
        !string.IsNullOrWhiteSpace(text)
        && !string.Equals(text, "---", StringComparison.Ordinal)
        && !string.Equals(text, "--", StringComparison.Ordinal);
}
