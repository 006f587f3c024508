namespace Mivarel.Presentation
{
    /// <summary>基金单行 <b>展示快照</b>（表面，不含估值）。由 <see cref="FundBoardSnapshotMapPresenter"/> 构造。</summary>
    public sealed record FundBoardSnapshot(
        string Code,
        string Name,
        string InvestType,
        string InvestStyle,
        string LatestDate,
        string LatestNav,
        string AccNav,
        /// <summary>
        /// 单列新格式："较前一日 xxx / 较前一日涨跌幅 / 今日排名 / 全市场排名"。
        /// </summary>
        string DayCompareText,
        /// <summary>
        /// 单列格式："较前一周 xxx / 本周排名 / 全市场排名"。
        /// </summary>
        string WeekCompareText,
        /// <summary>
        /// 单列格式："较前一月 xxx / 本月排名 / 全市场排名"。
        /// </summary>
        string MonthCompareText,
        /// <summary>四列展示：较前一日涨跌额（原 riseText 去空白）。</summary>
        string DayChangeText = "---",
        /// <summary>四列展示：较前一日涨跌幅。</summary>
        string DayRisePctText = "---",
        /// <summary>模拟规模 <b>基准日</b> 净值日期展示。</summary>
        string PrevDateText = "---",
        /// <summary>模拟规模 <b>基准日</b> 单位净值展示。</summary>
        string PrevNavText = "---",
        /// <summary>模拟规模 <b>基准日</b> 累计净值展示。</summary>
        string PrevAccNavText = "---",
        string QuarterRiseText = "---",
        string HalfYearRiseText = "---",
        string YearRiseText = "---",
        string ThisYearRiseText = "---",
        string TwoYearRiseText = "---",
        string ThreeYearRiseText = "---",
        string FiveYearRiseText = "---",
        string SinceInceptionRiseText = "---");
}
