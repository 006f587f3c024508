/*
 * Maps a WinUI board column key to the text drawn in that cell, reading one field of a nullable
 * row-values struct per key. Every path that cannot produce text yields the placeholder "---", so
 * callers can draw the result directly without checking for null or empty.
 */
using System;
using Mivarel.Presentation;

namespace Mivarel.Presentation
{
    /// <summary>
    /// WinUI 绘制列对应的文本解析。
    /// </summary>
    public static class BoardPaintCellTextPresenter
    {
        /// <summary>
        /// Order matters here. The padding check runs before the null check, so padding cells stay
        /// blank even for rows with no data, while any other key on a null row shows the
        /// placeholder.
        /// </summary>
        public static string Resolve(string key, BoardPaintCellValues? values)
        {
            if (key == "Pad")
            {
                return string.Empty;
            }

            if (values is null)
            {
                return "---";
            }

            // Null already returned above, so unwrapping never falls back to the default struct.
            // The switch picks one field per key, and keys it does not list, including ones that
            // differ only in casing, fall to the placeholder.
            BoardPaintCellValues current = values.GetValueOrDefault();
            string text = key switch
            {
                "No" => current.NoText,
                "Code" => current.Code,
                "Name" => current.Name,
                "Type" => current.DisplayInvestType,
                "Date" => current.LatestDate,
                "Nav" => current.LatestNav,
                "Acc" => current.AccNav,
                "Rise" => current.RiseText,
                "RisePct" => current.RisePctText,
                "CatRank" => current.CategoryRankText,
                "AllRank" => current.CategoryAllRankText,
                "PrevDate" => current.PrevDate,
                "PrevNav" => current.PrevNav,
                "PrevAcc" => current.PrevAccNav,
                "Week" => current.WeekRiseText,
                "WeekRank" => current.WeekRankText,
                "WeekAll" => current.WeekAllRankText,
                "Month" => current.MonthRiseText,
                "MonthRank" => current.MonthRankText,
                "MonthAll" => current.MonthAllRankText,
                "Quarter" => current.QuarterRiseText,
                "QuarterRank" => current.QuarterRankText,
                "QuarterAll" => current.QuarterAllRankText,
                "HalfYear" => current.HalfYearRiseText,
                "HalfYearRank" => current.HalfYearRankText,
                "HalfYearAll" => current.HalfYearAllRankText,
                "Year" => current.YearRiseText,
                "YearRank" => current.YearRankText,
                "YearAll" => current.YearAllRankText,
                "ThisYear" => current.ThisYearRiseText,
                "ThisYearRank" => current.ThisYearRankText,
                "ThisYearAll" => current.ThisYearAllRankText,
                "TwoYear" => current.TwoYearRiseText,
                "TwoYearRank" => current.TwoYearRankText,
                "TwoYearAll" => current.TwoYearAllRankText,
                "ThreeYear" => current.ThreeYearRiseText,
                "ThreeYearRank" => current.ThreeYearRankText,
                "ThreeYearAll" => current.ThreeYearAllRankText,
                "FiveYear" => current.FiveYearRiseText,
                "FiveYearRank" => current.FiveYearRankText,
                "FiveYearAll" => current.FiveYearAllRankText,
                "Since" => current.SinceInceptionRiseText,
                "SinceRank" => current.SinceInceptionRankText,
                "SinceAll" => current.SinceInceptionAllRankText,
                _ => "---",
            };

            // Fields that are null, empty or whitespace also become "---", so a missing value and
            // an unknown key look the same on screen. For example, a blank LatestNav renders as
            // "---".
            return string.IsNullOrWhiteSpace(text) ? "---" : text;
        }
    }
}
