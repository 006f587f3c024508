/*
 * Supplies the short market-environment, hot-industry and policy-news lines for the report's
 * context panel. Each string is looked up in UiMessages by key, with the Chinese text as fallback.
 * The properties look the text up again on every access instead of storing it. The Format methods
 * fill templates using InvariantCulture, so inserted numbers such as the day count are not
 * localized.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>宏观市场环境、政策关键词等短句。</summary>
public static class AccountReportContextCopyPresenter
{
    public static string MarketNotFetched =>
        Mivarel.Application.Ui.UiMessages.Get("AccountReportContextMarketNotFetched", "市场环境：未拉取");

    public static string MarketNoStructure =>
        Mivarel.Application.Ui.UiMessages.Get("AccountReportContextMarketNoStructure", "市场环境：暂无结构结论");

    /// <summary>
    /// A bare status word with no "市场环境：" prefix, unlike its neighbours.
    /// </summary>
    public static string MarketLoaded =>
        Mivarel.Application.Ui.UiMessages.Get("AccountReportContextMarketLoaded", "已加载");

    public static string MarketEmptyDash =>
        Mivarel.Application.Ui.UiMessages.Get("AccountReportContextMarketEmptyDash", "市场环境：---");

    public static string HotIndustriesEmpty =>
        Mivarel.Application.Ui.UiMessages.Get("AccountReportContextHotIndustriesEmpty", "热点行业：---");

    /// <summary>
    /// Only the label and colon; the caller appends the industry list itself.
    /// </summary>
    public static string HotIndustriesLead =>
        Mivarel.Application.Ui.UiMessages.Get("AccountReportContextHotIndustriesLead", "热点行业：");

    public static string PolicyEmptyDash =>
        Mivarel.Application.Ui.UiMessages.Get("AccountReportContextPolicyEmptyDash", "政策新闻：---");

    public static string PolicyNotFetched =>
        Mivarel.Application.Ui.UiMessages.Get("AccountReportContextPolicyNotFetched", "政策新闻：未拉取");

    public static string PolicyNoHit =>
        Mivarel.Application.Ui.UiMessages.Get("AccountReportContextPolicyNoHit", "政策新闻：近几日暂无词表命中");

    /// <summary>
    /// The template keys from here down use the shorter AcctReportCtx prefix, unlike the plain-text
    /// keys above.
    /// </summary>
    public static string FormatMarketMessage(string message) =>
        string.Format(System.Globalization.CultureInfo.InvariantCulture,
            Mivarel.Application.Ui.UiMessages.Get("AcctReportCtxFormatMarketMessage", "市场环境：{0}"), message);

    /// <summary>
    /// dateParen is inserted between the label and the colon exactly as given, so the caller
    /// supplies any brackets around the date.
    /// </summary>
    public static string FormatMarketDatedBody(string dateParen, string body) =>
        string.Format(System.Globalization.CultureInfo.InvariantCulture,
            Mivarel.Application.Ui.UiMessages.Get("AcctReportCtxFormatMarketDatedBody", "市场环境{0}：{1}"), dateParen, body);

    public static string FormatPolicyMessage(string message) =>
        string.Format(System.Globalization.CultureInfo.InvariantCulture,
            Mivarel.Application.Ui.UiMessages.Get("AcctReportCtxFormatPolicyMessage", "政策新闻：{0}"), message);

    /// <summary>
    /// e.g. days 3 and themes "A、B" give "政策新闻（近3日）：A、B" with the fallback template.
    /// </summary>
    public static string FormatPolicyThemes(int days, string themes) =>
        string.Format(System.Globalization.CultureInfo.InvariantCulture,
            Mivarel.Application.Ui.UiMessages.Get("AcctReportCtxFormatPolicyThemes", "政策新闻（近{0}日）：{1}"), days, themes);

    /// <summary>
    /// Same as FormatPolicyThemes, with one sample appended after "｜例：".
    /// </summary>
    public static string FormatPolicyThemesWithSample(int days, string themes, string sample) =>
        string.Format(System.Globalization.CultureInfo.InvariantCulture,
            Mivarel.Application.Ui.UiMessages.Get("AcctReportCtxFormatPolicyThemesWithSample", "政策新闻（近{0}日）：{1}｜例：{2}"), days, themes, sample);
}
