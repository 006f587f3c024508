namespace Mivarel.Application;

/// <summary>在选定「截止日」下，按日 / 周 / 月 / 季 / 半年 / 年 / 今年以来 / 两年 / 三年 / 五年 / 成立以来等维度的区间数值。</summary>
public sealed record HistoryAsOfPeriodMetrics(
    decimal? DayRisePercent,
    decimal? WeekValue,
    decimal? MonthValue,
    decimal? QuarterValue,
    decimal? HalfYearValue,
    decimal? YearValue,
    decimal? ThisYearValue,
    decimal? TwoYearValue,
    decimal? ThreeYearValue,
    decimal? FiveYearValue,
    decimal? SinceInceptionValue);
