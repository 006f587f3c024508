/*
 * Supplies the rating panel's text. Each property looks up a UiMessages key and passes a Chinese
 * default as its second argument. Each Format method looks up a template the same way and fills
 * its placeholders with string.Format under the invariant culture, so numbers never take the
 * machine's culture. Members are expression-bodied, so every access calls UiMessages.Get again and
 * nothing is cached here.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>Fund 详情 · 评价账面文案（ui.pro）。@Value 与 Presenter 共用本类。</summary>
public static class FundDetailFundRatingPanelCopyPresenter
{
    public static string Top10Weight => UiMessages.Get("FdRatingPanelTop10Weight", "Top10 权重");

    public static string RiskMetricsPending => UiMessages.Get("FdRatingPanelRiskMetricsPending", "风险指标待补齐");

    public static string PassiveProduct => UiMessages.Get("FdRatingPanelPassiveProduct", "被动型产品");

    public static string YearHistory => UiMessages.Get("FdRatingPanelYearHistory", "历年评级");

    public static string AvgTurnover => UiMessages.Get("FdRatingPanelAvgTurnover", "平均换手");

    /// <summary>
    /// FundDetailFundAnalysisPresenter uses this label for its annual-return hero line.
    /// </summary>
    public static string AnnualReturn => UiMessages.Get("FdRatingPanelAnnualReturn", "年化收益");

    public static string HoldingsSnapshot => UiMessages.Get("FdRatingPanelHoldingsSnapshot", "持仓快照");

    /// <summary>
    /// FundDetailFundAnalysisPresenter uses this label for the drawdown hero line, whichever source
    /// the value comes from.
    /// </summary>
    public static string MaxDrawdown => UiMessages.Get("FdRatingPanelMaxDrawdown", "最大回撤");

    public static string HorizonCompare => UiMessages.Get("FdRatingPanelHorizonCompare", "窗口对比");

    public static string ActiveType => UiMessages.Get("FdRatingPanelActiveType", "主动型");

    public static string Volatility => UiMessages.Get("FdRatingPanelVolatility", "波动率");

    public static string CompositeScore => UiMessages.Get("FdRatingPanelCompositeScore", "综合分");

    public static string Near1Y => UiMessages.Get("FdRatingPanelNear1Y", "近1年");

    public static string Near3Y => UiMessages.Get("FdRatingPanelNear3Y", "近3年");

    public static string Near5Y => UiMessages.Get("FdRatingPanelNear5Y", "近5年");

    public static string Near6M => UiMessages.Get("FdRatingPanelNear6M", "近6月");

    public static string Overall => UiMessages.Get("FdRatingPanelOverall", "综合");

    public static string ExpandFullText => UiMessages.Get("FdRatingPanelExpandFullText", "展开全文");

    public static string Collapse => UiMessages.Get("FdRatingPanelCollapse", "收起");

    /// <summary>
    /// The default wraps the text in full-width parentheses, matching the other templates in this
    /// class.
    /// </summary>
    public static string EmptyTable => UiMessages.Get("FdRatingPanelEmptyTable", "（空表）");

    /// <summary>持仓快照自然年标题格式化；不属六键语言分发。</summary>
    public static string FormatHoldingsSnapshotYear(int? calYear) =>
        string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("FdRatingPanelFormatHoldingsSnapshotYear", "持仓快照 · {0}"),
            calYear);

    /// <summary>
    /// The count goes straight into {0}, so 3 yields the default title with "3" in the parentheses.
    /// </summary>
    public static string FormatYearHistoryCount(int yearCount) =>
        string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("FdRatingPanelFormatYearHistoryCount", "历年评级（{0} 年）"),
            yearCount);

    /// <summary>
    /// The value is rounded to a whole number before insertion, so 12.6 is shown as 13 and a
    /// fractional share never appears.
    /// </summary>
    public static string FormatTopPercent(double value) =>
        string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("FdRatingPanelFormatTopPercent", "前 {0}%"),
            value.ToString("0", CultureInfo.InvariantCulture));

    /// <summary>
    /// The tracking error arrives already formatted as text, and this method only places it into
    /// the template.
    /// </summary>
    public static string FormatPassiveTrackingError1Y(string teText) =>
        string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("FdRatingPanelFormatPassiveTrackingError1Y", "被动型 / 近1年跟踪误差 {0}"),
            teText);

    public static string FormatPassiveTrackingGrade(string gradeText) =>
        string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("FdRatingPanelFormatPassiveTrackingGrade", "被动型 / 跟踪 {0}"),
            gradeText);

    /// <summary>
    /// The default starts with a space and a separator dot, so the result is meant to be appended
    /// directly after other text.
    /// </summary>
    public static string FormatBenchmarkSuffix(string benchmarkName) =>
        string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("FdRatingPanelFormatBenchmarkSuffix", " · 基准 {0}"),
            benchmarkName);

    /// <summary>
    /// The two placeholders sit side by side with no separator, so any spacing between the tracking
    /// error and the benchmark must come from the bench text itself.
    /// </summary>
    public static string FormatTrackingError1YWithBench(string teText, string bench) =>
        string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("FdRatingPanelFormatTrackingError1YWithBench", "近1年跟踪误差 {0}{1}"),
            teText,
            bench);

    /// <summary>
    /// This is unlike FormatBenchmarkSuffix, because the passive label and the benchmark are
    /// combined in one template here.
    /// </summary>
    public static string FormatPassiveBenchmark(string benchmarkName) =>
        string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("FdRatingPanelFormatPassiveBenchmark", "被动型 · 基准 {0}"),
            benchmarkName);

    public static string FormatStylePrimary(string stylePrimary) =>
        string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("FdRatingPanelFormatStylePrimary", "风格 {0}"),
            stylePrimary);

    public static string FormatRadarBarCount(int radarBarCount) =>
        string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("FdRatingPanelFormatRadarBarCount", "五轴分位 {0} 项"),
            radarBarCount);

    public static string FormatDays(int days) =>
        string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("FdRatingPanelFormatDays", "{0} 天"),
            days);

    /// <summary>
    /// A null peer count is formatted by string.Format as an empty string, leaving only the unit
    /// text inside the parentheses.
    /// </summary>
    public static string FormatPeerRank(string rank, int? peerCount) =>
        string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("FdRatingPanelFormatPeerRank", "{0}（{1} 只）"),
            rank,
            peerCount);

    /// <summary>
    /// Both numbers go in unchanged, so 200 and 1500 read as showing the first 200 of 1500 rows.
    /// The caller decides the cap.
    /// </summary>
    public static string FormatPaintCapHint(int paintCap, int total) =>
        string.Format(CultureInfo.InvariantCulture,
            UiMessages.Get("FdRatingPanelFormatPaintCapHint", "仅显示前 {0} / 共 {1} 行（防界面卡顿）"),
            paintCap,
            total);
}
