/*
 * Builds a flat, per-period snapshot of rank, rise and previous-value text from a NavBoardRow, and
 * indexes such snapshots by row code. From splits each period's combined rank text into a type
 * rank and an all rank with NavBoardRankTextParser. It copies rise text unchanged and derives an
 * up flag for each rise through LegacyBoardRiseTextPresenter. IndexByCode calls From once per
 * usable row. IsBlankCell is a standalone check for cells holding placeholder text.
 */
namespace Mivarel.Application;

/// <summary>从<see cref="NavBoardRow"/>解析的「对比 → 与列表同口径」所需字段。</summary>
public readonly record struct BoardCompareApplyPayload
{
    /// <summary>
    /// The day period has only rank fields and no rise text or up flag. Its two values come from
    /// the row's CategoryRankText, not from a day-named rank field.
    /// </summary>
    public string? DayTypeRankText { get; init; }
    public string? DayAllRankText { get; init; }
    public string? WeekRiseText { get; init; }
    public string? WeekRankText { get; init; }
    public string? WeekAllRankText { get; init; }
    public string? MonthRiseText { get; init; }
    public string? MonthRankText { get; init; }
    public string? MonthAllRankText { get; init; }
    public string? QuarterRiseText { get; init; }
    public string? QuarterRankText { get; init; }
    public string? QuarterAllRankText { get; init; }
    public string? HalfYearRiseText { get; init; }
    public string? HalfYearRankText { get; init; }
    public string? HalfYearAllRankText { get; init; }
    public string? YearRiseText { get; init; }
    public string? YearRankText { get; init; }
    public string? YearAllRankText { get; init; }
    public string? ThisYearRiseText { get; init; }
    public string? ThisYearRankText { get; init; }
    public string? ThisYearAllRankText { get; init; }
    public string? TwoYearRiseText { get; init; }
    public string? TwoYearRankText { get; init; }
    public string? TwoYearAllRankText { get; init; }
    public string? ThreeYearRiseText { get; init; }
    public string? ThreeYearRankText { get; init; }
    public string? ThreeYearAllRankText { get; init; }
    public string? FiveYearRiseText { get; init; }
    public string? FiveYearRankText { get; init; }
    public string? FiveYearAllRankText { get; init; }
    public string? SinceInceptionRiseText { get; init; }
    public string? SinceInceptionRankText { get; init; }
    public string? SinceInceptionAllRankText { get; init; }
    /// <summary>
    /// Each flag is computed from the matching rise text by
    /// LegacyBoardRiseTextPresenter.IsRiseUpText. A flag is therefore only as meaningful as that
    /// text.
    /// </summary>
    public bool WeekRiseUp { get; init; }
    public bool MonthRiseUp { get; init; }
    public bool QuarterRiseUp { get; init; }
    public bool HalfYearRiseUp { get; init; }
    public bool YearRiseUp { get; init; }
    public bool ThisYearRiseUp { get; init; }
    public bool TwoYearRiseUp { get; init; }
    public bool ThreeYearRiseUp { get; init; }
    public bool FiveYearRiseUp { get; init; }
    public bool SinceInceptionRiseUp { get; init; }
    /// <summary>
    /// From replaces null with an empty string in these three fields, so consumers of a built
    /// payload never see null here.
    /// </summary>
    public string PrevDateText { get; init; }
    public string PrevNavText { get; init; }
    public string PrevAccNavText { get; init; }

    /// <summary>
    /// Throws ArgumentNullException for a null row. Otherwise it does no validation and copies or
    /// derives every field directly from the row.
    /// </summary>
    public static BoardCompareApplyPayload From(NavBoardRow nav)
    {
        ArgumentNullException.ThrowIfNull(nav);
        // Each period's combined rank text is parsed once, and the result supplies both the type
        // rank (TypeRankText) and the all rank (AllRankText) fields for that period. Eleven texts
        // are parsed: ten periods plus the category rank.
        var wRank = NavBoardRankTextParser.Parse(nav.WeekRankText);
        var mRank = NavBoardRankTextParser.Parse(nav.MonthRankText);
        var qRank = NavBoardRankTextParser.Parse(nav.QuarterRankText);
        var halfRank = NavBoardRankTextParser.Parse(nav.HalfYearRankText);
        var yearRank = NavBoardRankTextParser.Parse(nav.YearRankText);
        var thisYearRank = NavBoardRankTextParser.Parse(nav.ThisYearRankText);
        var twoRank = NavBoardRankTextParser.Parse(nav.TwoYearRankText);
        var threeRank = NavBoardRankTextParser.Parse(nav.ThreeYearRankText);
        var fiveRank = NavBoardRankTextParser.Parse(nav.FiveYearRankText);
        var sinceRank = NavBoardRankTextParser.Parse(nav.SinceInceptionRankText);
        // The category rank feeds the DayTypeRankText and DayAllRankText fields below.
        var catRank = NavBoardRankTextParser.Parse(nav.CategoryRankText);
        return new BoardCompareApplyPayload
        {
            DayTypeRankText = catRank.TypeRankText,
            DayAllRankText = catRank.AllRankText,
            WeekRiseText = nav.WeekRiseText,
            WeekRankText = wRank.TypeRankText,
            WeekAllRankText = wRank.AllRankText,
            MonthRiseText = nav.MonthRiseText,
            MonthRankText = mRank.TypeRankText,
            MonthAllRankText = mRank.AllRankText,
            QuarterRiseText = nav.QuarterRiseText,
            QuarterRankText = qRank.TypeRankText,
            QuarterAllRankText = qRank.AllRankText,
            HalfYearRiseText = nav.HalfYearRiseText,
            HalfYearRankText = halfRank.TypeRankText,
            HalfYearAllRankText = halfRank.AllRankText,
            YearRiseText = nav.YearRiseText,
            YearRankText = yearRank.TypeRankText,
            YearAllRankText = yearRank.AllRankText,
            ThisYearRiseText = nav.ThisYearRiseText,
            ThisYearRankText = thisYearRank.TypeRankText,
            ThisYearAllRankText = thisYearRank.AllRankText,
            TwoYearRiseText = nav.TwoYearRiseText,
            TwoYearRankText = twoRank.TypeRankText,
            TwoYearAllRankText = twoRank.AllRankText,
            ThreeYearRiseText = nav.ThreeYearRiseText,
            ThreeYearRankText = threeRank.TypeRankText,
            ThreeYearAllRankText = threeRank.AllRankText,
            FiveYearRiseText = nav.FiveYearRiseText,
            FiveYearRankText = fiveRank.TypeRankText,
            FiveYearAllRankText = fiveRank.AllRankText,
            SinceInceptionRiseText = nav.SinceInceptionRiseText,
            SinceInceptionRankText = sinceRank.TypeRankText,
            SinceInceptionAllRankText = sinceRank.AllRankText,
            WeekRiseUp = LegacyBoardRiseTextPresenter.IsRiseUpText(nav.WeekRiseText),
            MonthRiseUp = LegacyBoardRiseTextPresenter.IsRiseUpText(nav.MonthRiseText),
            QuarterRiseUp = LegacyBoardRiseTextPresenter.IsRiseUpText(nav.QuarterRiseText),
            HalfYearRiseUp = LegacyBoardRiseTextPresenter.IsRiseUpText(nav.HalfYearRiseText),
            YearRiseUp = LegacyBoardRiseTextPresenter.IsRiseUpText(nav.YearRiseText),
            ThisYearRiseUp = LegacyBoardRiseTextPresenter.IsRiseUpText(nav.ThisYearRiseText),
            TwoYearRiseUp = LegacyBoardRiseTextPresenter.IsRiseUpText(nav.TwoYearRiseText),
            ThreeYearRiseUp = LegacyBoardRiseTextPresenter.IsRiseUpText(nav.ThreeYearRiseText),
            FiveYearRiseUp = LegacyBoardRiseTextPresenter.IsRiseUpText(nav.FiveYearRiseText),
            SinceInceptionRiseUp = LegacyBoardRiseTextPresenter.IsRiseUpText(nav.SinceInceptionRiseText),
            PrevDateText = nav.PrevDate ?? string.Empty,
            PrevNavText = nav.PrevNav ?? string.Empty,
            PrevAccNavText = nav.PrevAccNav ?? string.Empty,
        };
    }

    /// <summary>
    /// Returns true for null, empty or whitespace-only text, and for exactly "---" or "--" under
    /// ordinal comparison. For example, "-" and " -- " both return false, because neither is
    /// whitespace-only and neither matches a placeholder exactly.
    /// </summary>
    public static bool IsBlankCell(string? text)
        => string.IsNullOrWhiteSpace(text)
            || string.Equals(text, "---", StringComparison.Ordinal)
            || string.Equals(text, "--", StringComparison.Ordinal);

    /// <summary>
    /// Returns a new dictionary each call. An empty list gives an empty map.
    /// </summary>
    public static Dictionary<string, BoardCompareApplyPayload> IndexByCode(IReadOnlyList<NavBoardRow> rows)
    {
        ArgumentNullException.ThrowIfNull(rows);
        // Keys ignore case, so codes that differ only in letter case map to the same entry.
        var map = new Dictionary<string, BoardCompareApplyPayload>(StringComparer.OrdinalIgnoreCase);
        foreach (var row in rows)
        {
            // Rows whose code is null, empty or whitespace are skipped, so they never appear in
            // the map.
            if (string.IsNullOrWhiteSpace(row.Code))
                continue;
            // Assigning through the indexer overwrites any earlier entry. If two rows share a code
            // (case-insensitively), the later row in the list wins.
            map[row.Code] = From(row);
        }

        return map;
    }
}
