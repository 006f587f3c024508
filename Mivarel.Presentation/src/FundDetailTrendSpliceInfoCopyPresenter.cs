/*
 * Supplies the text for the NAV splice info bubble and its hover tips. Each member looks up a
 * template by key through UiMessages.Get and passes a Chinese default text. The Format methods
 * fill the template with invariant culture, so the default templates print dates as yyyy-MM-dd
 * under any user locale.
 */
using System;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>净值拼接信息气泡与相关文案（格式化模板经 <c>UiMessages</c> 获取）。</summary>
public static class FundDetailTrendSpliceInfoCopyPresenter
{
    /// <summary>
    /// These properties are looked up again on every access; nothing is cached.
    /// </summary>
    public static string TitleEmpty => UiMessages.Get("FundDetailTrendSpliceInfoTitleEmpty", "净值或价格信息(---)");

    public static string AnnualNeedle => UiMessages.Get("FundDetailTrendSpliceInfoAnnualNeedle", "年化");

    public static string AnnualSuffix => UiMessages.Get("FundDetailTrendSpliceInfoAnnualSuffix", "（7日年化）");

    public static string MainFundLabel => UiMessages.Get("FundDetailTrendSpliceInfoMainFundLabel", "主基金");

    public static string FormatTitle(DateTime focusDate) =>
        string.Format(
            System.Globalization.CultureInfo.InvariantCulture,
            UiMessages.Get("FdTrendSpliceFormatTitle", "净值或价格信息({0:yyyy-MM-dd})"),
            focusDate);

    /// <summary>
    /// A localized template may use only placeholders {0} and {1}, because a higher index makes
    /// string.Format throw.
    /// </summary>
    public static string FormatOverlayTip(string joinedParts, int count) =>
        string.Format(
            System.Globalization.CultureInfo.InvariantCulture,
            UiMessages.Get("FdTrendSpliceFormatOverlayTip", "已叠加: {0}（共 {1} 条）| 百分比坐标"),
            joinedParts,
            count);

    public static string FormatHoverRaw(DateTime focusDate, string rawText) =>
        string.Format(
            System.Globalization.CultureInfo.InvariantCulture,
            UiMessages.Get("FdTrendSpliceFormatHoverRaw", "日期:{0:yyyy-MM-dd} {1}"),
            focusDate,
            rawText);

    public static string FormatHoverMain(DateTime focusDate, string mainText) =>
        string.Format(
            System.Globalization.CultureInfo.InvariantCulture,
            UiMessages.Get("FdTrendSpliceFormatHoverMain", "日期:{0:yyyy-MM-dd} 主基金 {1}"),
            focusDate,
            mainText);
}
