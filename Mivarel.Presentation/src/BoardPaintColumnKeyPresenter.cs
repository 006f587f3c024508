/*
 * Tells whether a key is one of the period return or ranking column keys, Week through Since, with
 * their Rank and All variants. These are the same period keys the cell text resolver maps, and
 * matching is exact and case-sensitive.
 */
namespace Mivarel.Presentation
{
    /// <summary>WinUI 长/短跌幅列键解析。</summary>
    public static class BoardPaintColumnKeyPresenter
    {
        public static bool IsLongTerm(string key)
        {
            return key is "Week" or "WeekRank" or "WeekAll" or
                   "Month" or "MonthRank" or "MonthAll" or
                   "Quarter" or "QuarterRank" or "QuarterAll" or
                   "HalfYear" or "HalfYearRank" or "HalfYearAll" or
                   "Year" or "YearRank" or "YearAll" or
                   "ThisYear" or "ThisYearRank" or "ThisYearAll" or
                   "TwoYear" or "TwoYearRank" or "TwoYearAll" or
                   "ThreeYear" or "ThreeYearRank" or "ThreeYearAll" or
                   "FiveYear" or "FiveYearRank" or "FiveYearAll" or
                   "Since" or "SinceRank" or "SinceAll";
        }
    }
}
