/*
 * Supplies the Chinese text for the published report's summary area, metric lines, fund table
 * headers and one-click dump lines. Each label is a property that calls UiMessages.Get with a key
 * and inline default text every time it is read. The Format methods place those labels and
 * caller-formatted values into templates through string.Format with the current culture. The dump
 * builders instead join label=value pairs with single spaces, reusing the same column labels as
 * the table headers.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>发布报告「收益汇总」区三个标签、统计摘要正文、组合指标副行与只读基金表格列标题中文文案。</summary>
public static class AccountReportSummaryCopyPresenter
{
    /// <summary>
    /// TotalAsset is read both as a summary label and inside FormatTotalAssetMetric and
    /// FormatClientWithTotalAsset, so a changed text shows up in all three places.
    /// </summary>
    public static string TotalAsset => UiMessages.Get("AcctReportTotalAsset", "总资产");

    public static string FundMarketValue => UiMessages.Get("AcctReportFundMarketValue", "持仓市值");

    public static string TotalProfit => UiMessages.Get("AcctReportTotalProfit", "总收益");

    /// <summary>
    /// The default text ends in a space, and FormatStatDateMetric's default template joins it to
    /// the date with no separator, so that trailing space is the only gap before the date.
    /// </summary>
    public static string StatDateLead => UiMessages.Get("AcctReportStatDateLead", "统计日 ");

    public static string CurrentClient => UiMessages.Get("AcctReportCurrentClient", "当前客户");

    public static string FullRedeem => UiMessages.Get("AcctReportFullRedeem", "份额为0");

    public static string DayProfit => UiMessages.Get("AcctReportDayProfit", "日收益");

    public static string NoPeriodProfitTitle => UiMessages.Get("AcctReportNoPeriodProfitTitle", "暂无阶段收益");

    public static string RefreshLocalAccountFirst => UiMessages.Get("AcctReportRefreshLocalAccountFirst", "请先刷新本机账户数据");

    public static string NoCompare => UiMessages.Get("AcctReportNoCompare", "无比较");

    public static string LatestTotalAsset => UiMessages.Get("AcctReportLatestTotalAsset", "最新总资产");

    public static string LatestTotalProfit => UiMessages.Get("AcctReportLatestTotalProfit", "最新总收益");

    public static string MaxDrawdownPct => UiMessages.Get("AcctReportMaxDrawdownPct", "最大回撤%");

    public static string CurvePointCount => UiMessages.Get("AcctReportCurvePointCount", "曲线点数");

    public static string HoldingCount => UiMessages.Get("AcctReportHoldingCount", "持仓只数");

    public static string WinningHoldings => UiMessages.Get("AcctReportWinningHoldings", "盈利持仓");

    public static string WinRatePct => UiMessages.Get("AcctReportWinRatePct", "胜率%");

    public static string TradeCount => UiMessages.Get("AcctReportTradeCount", "成交笔数");

    public static string RecentViewed => UiMessages.Get("AcctReportRecentViewed", "最近查看");

    public static string AddedDefaultFavorite => UiMessages.Get("AcctReportAddedDefaultFavorite", "加入默认自选");

    /// <summary>价值估值表「昨日复权」列标题。</summary>
    public static string LabelYesterdayAdjNav => UiMessages.Get("AcctReportLabelYesterdayAdjNav", "昨日复权");

    /// <summary>
    /// LabelShare is used by the valuation and holding dump lines as well as the table header.
    /// </summary>
    public static string LabelShare => UiMessages.Get("AcctReportLabelShare", "份额");

    public static string LabelEstNav => UiMessages.Get("AcctReportLabelEstNav", "估净值");

    public static string LabelEstChangePct => UiMessages.Get("AcctReportLabelEstChangePct", "估涨幅");

    public static string LabelEstPnL => UiMessages.Get("AcctReportLabelEstPnL", "估盈亏");

    public static string LabelActualAdjNav => UiMessages.Get("AcctReportLabelActualAdjNav", "实复权");

    public static string LabelActualChangePct => UiMessages.Get("AcctReportLabelActualChangePct", "实涨幅");

    public static string LabelActualPnL => UiMessages.Get("AcctReportLabelActualPnL", "实盈亏");

    public static string LabelDeviation => UiMessages.Get("AcctReportLabelDeviation", "偏差");

    /// <summary>
    /// LabelMarketValue, LabelNav, LabelPnL and LabelAssetReturnPct are also the left-hand names in
    /// the holding and period dump lines, so renaming one changes those lines too.
    /// </summary>
    public static string LabelMarketValue => UiMessages.Get("AcctReportLabelMarketValue", "市值");

    public static string LabelNav => UiMessages.Get("AcctReportLabelNav", "净值");

    public static string LabelPnL => UiMessages.Get("AcctReportLabelPnL", "盈亏");

    public static string LabelAssetReturnPct => UiMessages.Get("AcctReportLabelAssetReturnPct", "资产收益%");

    /// <summary>
    /// Under the default template the label goes in {0} and the caller's already formatted money
    /// text in {1}, separated by one space. For example, money "1,234.56" gives the total-asset
    /// label, a space, then 1,234.56. The money text is not reformatted here.
    /// </summary>
    public static string FormatTotalAssetMetric(string money) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AcctReportTotalAssetMetric", "{0} {1}"), TotalAsset, money);

    public static string FormatFundMarketValueMetric(string money) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AcctReportFundMarketValueMetric", "{0} {1}"), FundMarketValue, money);

    public static string FormatTotalProfitMetric(string money) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AcctReportTotalProfitMetric", "{0} {1}"), TotalProfit, money);

    public static string FormatStatDateMetric(string dateText) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AcctReportStatDateMetric", "{0}{1}"), StatDateLead, dateText);

    /// <summary>
    /// Volatility and FundDrawdown are bare labels under keys ending in Metric. Their Format
    /// methods read separate keys ending in MetricFormat for the templates.
    /// </summary>
    public static string Volatility => UiMessages.Get("AcctReportVolatilityMetric", "年化波动");

    public static string FundDrawdown => UiMessages.Get("AcctReportFundDrawdownMetric", "基金组合回撤");

    /// <summary>
    /// The % sits outside the format item, so it is literal text and the value is not scaled by
    /// 100; pct must already be in percent units. "0.##" keeps at most two decimals and drops
    /// trailing zeros, with the culture's decimal separator. For example, 12.346m gives 12.35% and
    /// 3m gives 3%.
    /// </summary>
    public static string FormatVolatilityMetric(decimal pct) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AcctReportVolatilityMetricFormat", "{0} {1:0.##}%"), Volatility, pct);

    /// <summary>
    /// Same two-decimal rounding and literal percent sign as FormatVolatilityMetric.
    /// </summary>
    public static string FormatFundDrawdownMetric(decimal pct) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AcctReportFundDrawdownMetricFormat", "{0} {1:0.##}%"), FundDrawdown, pct);

    public static string Benchmark => UiMessages.Get("AcctReportBenchmarkMetric", "基准");

    public static string ExcessReturn => UiMessages.Get("AcctReportExcessReturnMetric", "超额");

    public static string FormatBenchmarkMetric(string benchmarkName) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AcctReportBenchmarkMetricFormat", "{0} {1}"), Benchmark, benchmarkName);

    /// <summary>
    /// A negative excess shows with a leading minus, for example -1.5m gives the label, a space,
    /// then -1.5%.
    /// </summary>
    public static string FormatExcessReturnMetric(decimal pct) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AcctReportExcessReturnMetricFormat", "{0} {1:0.##}%"), ExcessReturn, pct);

    /// <summary>
    /// The count is an int placed with the default format, so 12 gives 共 12 行 under the default
    /// template.
    /// </summary>
    public static string FormatPeriodRowCount(int count) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AcctReportPeriodRowCount", "共 {0} 行"), count);

    public static string FormatFundIntervalCount(int count) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AcctReportFundIntervalCount", "按基金 {0} 只"), count);

    public static string FormatFundCount(int count) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AcctReportFundCount", "{0}只"), count);

    public static string FormatClient(string name, string riskName) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AcctReportClient", "{0} · {1}"), name, riskName);

    /// <summary>
    /// Extends FormatClient's middle-dot pattern with the TotalAsset label and the asset text,
    /// which are separated by a space rather than a dot.
    /// </summary>
    public static string FormatClientWithTotalAsset(string name, string riskName, string assetText) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AcctReportClientWithTotalAsset", "{0} · {1} · {2} {3}"),
            name, riskName, TotalAsset, assetText);

    /// <summary>
    /// Both dates arrive as text, so the caller decides their format; the template only joins them
    /// with a tilde.
    /// </summary>
    public static string FormatCurveRangeTitle(string beginDate, string endDate) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AcctReportCurveRangeTitle", "区间 {0} ~ {1}"), beginDate, endDate);

    public static string FormatCurveAssetDelta(string fromAsset, string toAsset) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AcctReportCurveAssetDelta", "资产 {0} → {1}"), fromAsset, toAsset);

    /// <summary>一键 Dump「价值估值」分组单行。</summary>
    public static string FormatValuationDump(string fundCode, string name, string yesterdayAdjNav,
        string shareText, string estNav, string estChangePct, string estPnL, string actualAdjNav,
        string actualChangePct, string actualPnL, string deviation)
    {
        // Uses plain concatenation rather than a message template, so the layout is fixed in code:
        // code, name, then nine label=value pairs, each preceded by one space. Values are inserted
        // unchanged. For example, code 000001 gives "000001 name 昨日复权=… 份额=…" through to 偏差=….
        return fundCode + " " + name
            + " " + LabelYesterdayAdjNav + "=" + yesterdayAdjNav
            + " " + LabelShare + "=" + shareText
            + " " + LabelEstNav + "=" + estNav
            + " " + LabelEstChangePct + "=" + estChangePct
            + " " + LabelEstPnL + "=" + estPnL
            + " " + LabelActualAdjNav + "=" + actualAdjNav
            + " " + LabelActualChangePct + "=" + actualChangePct
            + " " + LabelActualPnL + "=" + actualPnL
            + " " + LabelDeviation + "=" + deviation;
    }

    /// <summary>一键 Dump「基金持仓」分组单行。</summary>
    public static string FormatHoldingDump(string marketValue, string shareText, string nav, string pnl) =>
        LabelMarketValue + "=" + marketValue
            + " " + LabelShare + "=" + shareText
            + " " + LabelNav + "=" + nav
            + " " + LabelPnL + "=" + pnl;

    /// <summary>一键 Dump「阶段收益」分组单行。</summary>
    public static string FormatPeriodCmpDump(string pnl, string assetReturnPct) =>
        LabelPnL + "=" + pnl + " " + LabelAssetReturnPct + "=" + assetReturnPct;
}
