/*
 * Supplies the account overview's fixed texts: asset and profit labels, period names, allocation
 * and concentration headings, empty-state messages and a few formatters. Each property calls
 * UiMessages.Get with its own key and a Chinese default on every read. The format methods fetch a
 * template the same way and fill it using CurrentCulture, so numbers follow the user's culture
 * rather than the invariant one.
 */
using System;
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 户口页概览区固定中文文案（收益统计日历 / 资产布局 / 盈亏统计 / 横幅标签 / 配置与持仓集中度）。
/// 控件未绑定时仍保留这些默认值，避免个别页面丢文案。
/// </summary>
public static class AccountOverviewCopyPresenter
{
    public static string DefaultAccountName => UiMessages.Get("AccountOverviewDefaultAccountName", "默认账户");

    public static string AllocationOther => UiMessages.Get("AccountOverviewAllocationOther", "其它");

    public static string InvestTypeUnknown => UiMessages.Get("AccountOverviewInvestTypeUnknown", "未知");

    public static string TotalAsset => UiMessages.Get("AccountOverviewTotalAsset", "资产总值");

    public static string FundMarketValue => UiMessages.Get("AccountOverviewFundMarketValue", "基金市值");

    public static string CashBalance => UiMessages.Get("AccountOverviewCashBalance", "资金余额");

    public static string TotalCost => UiMessages.Get("AccountOverviewTotalCost", "总成本");

    public static string TotalDividend => UiMessages.Get("AccountOverviewTotalDividend", "总分红");

    public static string TotalRedeem => UiMessages.Get("AccountOverviewTotalRedeem", "总赎回");

    public static string TotalProfit => UiMessages.Get("AccountOverviewTotalProfit", "总收益");

    public static string TotalProfitRate => UiMessages.Get("AccountOverviewTotalProfitRate", "总收益率");

    public static string CurrentDate => UiMessages.Get("AccountOverviewCurrentDate", "当前日期");

    public static string CurrentAsset => UiMessages.Get("AccountOverviewCurrentAsset", "当前资产");

    public static string CurrentMarketValue => UiMessages.Get("AccountOverviewCurrentMarketValue", "当前市值");

    public static string DayProfit => UiMessages.Get("AccountOverviewDayProfit", "当日收益");

    public static string ProfitOverAsset => UiMessages.Get("AccountOverviewProfitOverAsset", "收益/资产");

    public static string ProfitOverMarket => UiMessages.Get("AccountOverviewProfitOverMarket", "收益/市值");

    public static string PreviousDate => UiMessages.Get("AccountOverviewPreviousDate", "上期日期");

    public static string PreviousAsset => UiMessages.Get("AccountOverviewPreviousAsset", "上期资产");

    public static string PreviousMarketValue => UiMessages.Get("AccountOverviewPreviousMarketValue", "上期市值");

    public static string PreviousProfit => UiMessages.Get("AccountOverviewPreviousProfit", "上期收益");

    /// <summary>
    /// These nine period labels also make up PeriodLabels, in this order: week, month, quarter,
    /// half year, one, two, three and five years, then year to date.
    /// </summary>
    public static string PeriodWeek => UiMessages.Get("AccountOverviewPeriodWeek", "周收益");

    public static string PeriodMonth => UiMessages.Get("AccountOverviewPeriodMonth", "月收益");

    public static string PeriodQuarter => UiMessages.Get("AccountOverviewPeriodQuarter", "季度收益");

    public static string PeriodHalfYear => UiMessages.Get("AccountOverviewPeriodHalfYear", "半年收益");

    public static string PeriodYear => UiMessages.Get("AccountOverviewPeriodYear", "年收益");

    public static string PeriodTwoYear => UiMessages.Get("AccountOverviewPeriodTwoYear", "两年收益");

    public static string PeriodThreeYear => UiMessages.Get("AccountOverviewPeriodThreeYear", "三年收益");

    public static string PeriodFiveYear => UiMessages.Get("AccountOverviewPeriodFiveYear", "五年收益");

    public static string PeriodThisYear => UiMessages.Get("AccountOverviewPeriodThisYear", "今年收益");

    public static string CurrentAccountLead => UiMessages.Get("AccountOverviewCurrentAccountLead", "当前账户：");

    public static string StatDateLead => UiMessages.Get("AccountOverviewStatDateLead", "统计日期");

    public static string StatDateColon => UiMessages.Get("AccountOverviewStatDateColon", "统计日期：");

    /// <summary>
    /// The template uses its own key, apart from CurrentAccountLead, so the bare lead text and this
    /// filled form are looked up independently; {0} receives the name unchanged.
    /// </summary>
    public static string FormatCurrentAccount(string accountName) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountOverviewCurrentAccount", "当前账户：{0}"), accountName);

    /// <summary>
    /// Like the account form, this template has its own key, apart from StatDateLead and
    /// StatDateColon.
    /// </summary>
    public static string FormatStatDate(string statDate) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountOverviewStatDate", "统计日期：{0}"), statDate);

    public static string EmptyMarketValue => UiMessages.Get("AccountOverviewEmptyMarketValue", "暂无市值");

    public static string EmptyType => UiMessages.Get("AccountOverviewEmptyType", "暂无类型");

    public static string ProfitSuffix => UiMessages.Get("AccountOverviewProfitSuffix", "收益");

    public static string RateSuffix => UiMessages.Get("AccountOverviewRateSuffix", "率");

    public static string ProfitRateSuffix => UiMessages.Get("AccountOverviewProfitRateSuffix", "收益率");

    /// <summary>
    /// A label that already ends in ProfitSuffix gets only RateSuffix, so with the defaults "周收益"
    /// becomes "周收益率". Any other label gets the full ProfitRateSuffix, so "当前资产" becomes "当前资产收益率".
    /// The suffix check is ordinal.
    /// </summary>
    public static string FormatRateLabel(string label) =>
        label.EndsWith(ProfitSuffix, StringComparison.Ordinal) ? label + RateSuffix : label + ProfitRateSuffix;

    /// <summary>
    /// A static readonly field is filled once when the class is initialised and keeps the values
    /// returned then, whereas each property re-reads UiMessages on every access. The element order
    /// matches the period properties above.
    /// </summary>
    public static readonly string[] PeriodLabels =
    [
        PeriodWeek, PeriodMonth, PeriodQuarter, PeriodHalfYear,
        PeriodYear, PeriodTwoYear, PeriodThreeYear, PeriodFiveYear, PeriodThisYear,
    ];

    /// <summary>
    /// Allocation category labels. ConfigOther and AllocationOther share the same default text but
    /// use separate keys, so either can be changed alone.
    /// </summary>
    public static string ConfigEquity => UiMessages.Get("AccountOverviewConfigEquity", "权益类");

    public static string ConfigHybrid => UiMessages.Get("AccountOverviewConfigHybrid", "混合配置");

    public static string ConfigFixedCash => UiMessages.Get("AccountOverviewConfigFixedCash", "固收+货币");

    public static string ConfigQdii => UiMessages.Get("AccountOverviewConfigQdii", "海外/QDII");

    public static string ConfigReits => UiMessages.Get("AccountOverviewConfigReits", "REITs");

    public static string ConfigCommodity => UiMessages.Get("AccountOverviewConfigCommodity", "商品");

    public static string ConfigOther => UiMessages.Get("AccountOverviewConfigOther", "其它");

    public static string ConfigUnknown => UiMessages.Get("AccountOverviewConfigUnknown", "未分类");

    public static string MainConfig => UiMessages.Get("AccountOverviewMainConfig", "配置");

    public static string MainProductType => UiMessages.Get("AccountOverviewMainProductType", "产品类型");

    public static string ConcentrationTitle => UiMessages.Get("AccountOverviewConcentrationTitle", "持仓集中度");

    public static string EmptyConfig => UiMessages.Get("AccountOverviewEmptyConfig", "暂无配置");

    public static string EmptyConcentration => UiMessages.Get("AccountOverviewEmptyConcentration", "暂无持仓");

    public static string CoverageHint => UiMessages.Get("AccountOverviewCoverageHint", "部分持仓未分类，配置仅供参考");

    public static string FormatEquityRange(decimal minPct, decimal maxPct)
    {
        // A range narrower than 0.05 points shows as one figure taken from minPct, so 59.98 and
        // 60.02 give a single "60%". Otherwise both ends are printed without decimals, so 40 and
        // 60.4 give "40%–60%".
        return Math.Abs(maxPct - minPct) < 0.05m
            ? string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountOverviewEquityRangePoint", "估算权益敞口 {0:0}%"), minPct)
            : string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountOverviewEquityRange", "估算权益敞口 {0:0}%–{1:0}%"), minPct, maxPct);
    }

    /// <summary>
    /// Values are printed with one decimal followed by a literal %, so they must already be
    /// percentages. For example, 25.36 and 61.04 give "Top1 25.4% · Top3 61.0%", while 0.2536 would
    /// print as 0.3%.
    /// </summary>
    public static string FormatConcentrationTopNote(decimal top1Pct, decimal top3Pct) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("AccountOverviewConcentrationTopNote", "Top1 {0:0.0}% · Top3 {1:0.0}%"), top1Pct, top3Pct);
}
