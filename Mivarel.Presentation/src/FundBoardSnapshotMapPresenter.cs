/*
 * Turns raw fund fields into a FundBoardSnapshot whose text is ready to show. Map is the one entry
 * point: it joins the day, week and month figures into slash-separated compare columns through the
 * two FormatCompareText overloads, and runs each single-value column through BlankToDash so that
 * empty cells read as dashes. Code, name, type, style, date and NAV fields pass through untouched.
 */
namespace Mivarel.Presentation
{
    /// <summary>
    /// 将原始字段映射为 <see cref="FundBoardSnapshot"/> 展示文案。
    /// </summary>
    public static class FundBoardSnapshotMapPresenter
    {
        /// <summary>
        /// Null, empty or all-whitespace text becomes "---". Anything else is trimmed, so "  +0.012
        /// " gives "+0.012".
        /// </summary>
        public static string BlankToDash(string text) =>
            string.IsNullOrWhiteSpace(text) ? "---" : text.Trim();

        /// <summary>
        /// Joins the four parts as they are, with no trimming or dash fill, so blank inputs leave
        /// gaps: ("+0.01", "", "3", "120") gives "+0.01 /  / 3 / 120".
        /// </summary>
        public static string FormatCompareText(string rise, string risePct, string rank, string allRank)
            => $"{rise} / {risePct} / {rank} / {allRank}";

        /// <summary>
        /// riseText and risePctText each feed two columns. The day compare column gets them raw,
        /// and DayChangeText and DayRisePctText get them trimmed or dashed. Week and month pick the
        /// private three-part overload by argument count.
        /// </summary>
        public static FundBoardSnapshot Map(
            string code,
            string name,
            string investType,
            string investStyle,
            string latestDate,
            string latestNav,
            string accNav,
            string riseText,
            string risePctText,
            string categoryRankText,
            string categoryAllRankText,
            string weekRiseText,
            string weekRankText,
            string weekAllRankText,
            string monthRiseText,
            string monthRankText,
            string monthAllRankText,
            string prevDate,
            string prevNav,
            string prevAccNav,
            string quarterRiseText,
            string halfYearRiseText,
            string yearRiseText,
            string thisYearRiseText,
            string twoYearRiseText,
            string threeYearRiseText,
            string fiveYearRiseText,
            string sinceInceptionRiseText) =>
            new(
                code,
                name,
                investType,
                investStyle,
                latestDate,
                latestNav,
                accNav,
                FormatCompareText(riseText, risePctText, categoryRankText, categoryAllRankText),
                FormatCompareText(weekRiseText, weekRankText, weekAllRankText),
                FormatCompareText(monthRiseText, monthRankText, monthAllRankText),
                BlankToDash(riseText),
                BlankToDash(risePctText),
                BlankToDash(prevDate),
                BlankToDash(prevNav),
                BlankToDash(prevAccNav),
                BlankToDash(quarterRiseText),
                BlankToDash(halfYearRiseText),
                BlankToDash(yearRiseText),
                BlankToDash(thisYearRiseText),
                BlankToDash(twoYearRiseText),
                BlankToDash(threeYearRiseText),
                BlankToDash(fiveYearRiseText),
                BlankToDash(sinceInceptionRiseText));

        /// <summary>
        /// Three-part form for week and month; like the public overload, it keeps its inputs
        /// unchanged.
        /// </summary>
        private static string FormatCompareText(string rise, string rank, string allRank)
            => $"{rise} / {rank} / {allRank}";
    }
}
