using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 报告 Tab 纯文案 Presenter。
/// <para>
/// **业务要点**：集中报告页的标题、曲线切换按钮文案与插值通用句；文案均可由 <see cref="UiMessages"/> 覆盖，缺省为内置中文。
/// </para>
/// <para>
/// <see cref="FormatFundIntervalSubtitle"/> 中的 <c>N 只</c> 单位位于 <see cref="UiMessages"/> 文案 key
/// <c>AccountReportPanelFormatFundIntervalSubtitle</c>（占位 <c>{0}</c>–<c>{2}</c>）。
/// </para>
/// </summary>
public static class AccountReportPanelCopyPresenter
{
    /// <summary>阶段收益明细 Tab 标题。</summary>
    public static string TitlePeriodDetail =>
        UiMessages.Get("AccountReportPanelTitlePeriodDetail", "阶段收益明细");

    /// <summary>曲线摘要 Tab 标题。</summary>
    public static string TitleCurveSummary =>
        UiMessages.Get("AccountReportPanelTitleCurveSummary", "曲线摘要");

    /// <summary>诊断结论 Tab 标题。</summary>
    public static string TitleDiagnosisVerdict =>
        UiMessages.Get("AccountReportPanelTitleDiagnosisVerdict", "诊断结论");

    /// <summary>业绩估值：估值持仓明细标题。</summary>
    public static string TitleValuationHoldingsRemote =>
        UiMessages.Get("AccountReportPanelTitleValuationHoldingsRemote", "估值持仓明细");

    /// <summary>业绩估值：本地估值持仓标题。</summary>
    public static string TitleValuationHoldingsLocal =>
        UiMessages.Get("AccountReportPanelTitleValuationHoldingsLocal", "本地估值持仓");

    /// <summary>曲线模式切换按钮：点击后将切换到总资产曲线。</summary>
    public static string SwitchToAssetCurve =>
        UiMessages.Get("AccountReportPanelSwitchToAssetCurve", "切换到总资产曲线");

    /// <summary>曲线模式切换按钮：当前已展示总资产曲线。</summary>
    public static string CurrentAssetCurve =>
        UiMessages.Get("AccountReportPanelCurrentAssetCurve", "当前：总资产曲线");

    /// <summary>曲线模式切换按钮：点击后将切换到总收益曲线。</summary>
    public static string SwitchToProfitCurve =>
        UiMessages.Get("AccountReportPanelSwitchToProfitCurve", "切换到总收益曲线");

    /// <summary>曲线模式切换按钮：当前已展示总收益曲线。</summary>
    public static string CurrentProfitCurve =>
        UiMessages.Get("AccountReportPanelCurrentProfitCurve", "当前：总收益曲线");

    /// <summary>权益曲线悬停提示：与「较期初」相关的连接词（见 <see cref="FormatCurveHover"/>）。</summary>
    public static string VsPeriodStartLead =>
        UiMessages.Get("AccountReportPanelVsPeriodStartLead", "  较期初 ");

    /// <summary>自定义区间副标题；起止为空时显示占位符。</summary>
    public static string FormatCustomRange(string begin, string end) =>
        string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountReportPanelFormatCustomRange", "自定义区间 {0} ~ {1}"),
            begin ?? AccountDealCopyPresenter.NullPlaceholder,
            end ?? AccountDealCopyPresenter.NullPlaceholder);

    /// <summary>区间与行数副标题；单位「只」来自 <see cref="UiMessages"/>，计数按不变区域格式化。</summary>
    public static string FormatFundIntervalSubtitle(string rangeText, int visible, int total) =>
        string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountReportPanelFormatFundIntervalSubtitle", "{0}；显示 {1}/{2} 只。"),
            rangeText,
            visible,
            total);

    /// <summary>曲线悬停提示：日期、<see cref="VsPeriodStartLead"/> 与变化值，换行后为数值标签与人民币金额。</summary>
    public static string FormatCurveHover(string dateText, string changeText, string valueLabel, string valueText) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"{dateText}{VsPeriodStartLead}{changeText}\n{valueLabel} ¥{valueText}");
}
