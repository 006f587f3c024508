/*
 * Supplies the dividend and split tab texts and builds the count, latest, previous and summary
 * sentences from them. Each text is read through UiMessages.Get with a key and a Chinese text
 * alongside, and is fetched again on every read. Several values are also parse markers:
 * FundDetailCorporateActionInsightPresenter searches raw table text for NoneYet, Loading, the
 * column labels and the cumulative labels, and applies RegexCumulativePerShare. A translated value
 * therefore changes which rows are parsed, not just what is shown.
 */
namespace Mivarel.Presentation;

using System.Globalization;

using Mivarel.Application.Ui;

/// <summary>基金详情分红/拆分常用文案（平台无关）。</summary>
public static class FundDetailCorporateActionInsightCopyPresenter
{
    public static string DividendSummary => UiMessages.Get("FdCorpActionDividendSummary", "分红摘要");

    public static string LatestDividend => UiMessages.Get("FdCorpActionLatestDividend", "最近分红");

    public static string HistoryDividend => UiMessages.Get("FdCorpActionHistoryDividend", "历史分红");

    /// <summary>
    /// Checked as a substring, so any raw text containing this anywhere is treated as having no
    /// records.
    /// </summary>
    public static string NoneYet => UiMessages.Get("FdCorpActionNoneYet", "暂无");

    public static string SplitSummary => UiMessages.Get("FdCorpActionSplitSummary", "拆分摘要");

    public static string LatestSplit => UiMessages.Get("FdCorpActionLatestSplit", "最近拆分");

    public static string HistorySplit => UiMessages.Get("FdCorpActionHistorySplit", "历史拆分");

    /// <summary>
    /// Build treats any raw text containing this label as empty, while the summary methods detect
    /// loading through LooksLikeLoading instead.
    /// </summary>
    public static string Loading => UiMessages.Get("FdCorpActionLoading", "加载中");

    /// <summary>
    /// AnnounceDate through ConvertNav are column header labels, and any raw line containing one of
    /// them is dropped as a header before rows are counted.
    /// </summary>
    public static string AnnounceDate => UiMessages.Get("FdCorpActionAnnounceDate", "公告日期");

    public static string AnnounceDay => UiMessages.Get("FdCorpActionAnnounceDay", "公告日");

    public static string DividendPerUnit => UiMessages.Get("FdCorpActionDividendPerUnit", "单位分红");

    public static string PayoutPerShare => UiMessages.Get("FdCorpActionPayoutPerShare", "每份派息");

    public static string SplitDate => UiMessages.Get("FdCorpActionSplitDate", "拆分日期");

    public static string SplitRatio => UiMessages.Get("FdCorpActionSplitRatio", "拆分比例");

    public static string ConvertDate => UiMessages.Get("FdCorpActionConvertDate", "折算日");

    public static string SplitType => UiMessages.Get("FdCorpActionSplitType", "拆分类型");

    public static string ConvertNav => UiMessages.Get("FdCorpActionConvertNav", "折算净值");

    /// <summary>
    /// Lines holding either cumulative label are footers and are left out of the row count.
    /// CumulativePerShare also selects the line that RegexCumulativePerShare is run on.
    /// </summary>
    public static string CumulativePerShare => UiMessages.Get("FdCorpActionCumulativePerShare", "累计每份派息");

    public static string CumulativeDividend => UiMessages.Get("FdCorpActionCumulativeDividend", "累计分红");

    /// <summary>
    /// Compared by exact equality with the untrimmed cumulative text, so only this exact
    /// placeholder counts as missing.
    /// </summary>
    public static string EmptyText => UiMessages.Get("FdCorpActionEmptyText", "---");

    /// <summary>
    /// The three-year wording must match the window of 3 passed to CountRecentWithinYears, or the
    /// count and its text disagree. Invariant culture keeps the integer free of culture-specific
    /// formatting.
    /// </summary>
    public static string FormatRecent3yCount(int recentCount) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FdCorpActionFormatRecent3yCount", "近3年 {0} 次"), recentCount);

    public static string FormatHistoryDividendCount(int count) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FdCorpActionFormatHistoryDividendCount", "历史分红 {0} 次"), count);

    public static string FormatCumulativeDividend(string cumulative) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FdCorpActionFormatCumulativeDividend", "累计分红 {0}"), cumulative);

    public static string FormatHistorySplitCount(int count) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FdCorpActionFormatHistorySplitCount", "历史拆分 {0} 次"), count);

    public static string FormatLatestHint(string latestHint) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FdCorpActionFormatLatestHint", "最近 {0}"), latestHint);

    /// <summary>
    /// A translated template may reorder {0} and {1}, but any higher index makes string.Format
    /// throw FormatException.
    /// </summary>
    public static string FormatCountSentence(string countLabel, int count) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FdCorpActionFormatCountSentence", "{0} {1} 次。"), countLabel, count);

    public static string FormatLatestLine(string latestLabel, string line) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FdCorpActionFormatLatestLine", "{0}：{1}"), latestLabel, line);

    public static string FormatPreviousLine(string line) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FdCorpActionFormatPreviousLine", "上一次：{0}"), line);

    /// <summary>
    /// Receives the total row count minus the two rows already shown as latest and previous.
    /// </summary>
    public static string FormatRestInTable(int restCount) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FdCorpActionFormatRestInTable", "其余 {0} 次见下表。"), restCount);

    public static string FormatSplitRatioLine(string splitDate, string ratio) =>
        string.Format(CultureInfo.InvariantCulture, UiMessages.Get("FdCorpActionFormatSplitRatioLine", "{0} · 比例 {1}"), splitDate, ratio);

    /// <summary>
    /// The caller reads Groups[1], so a translated pattern must keep the number as its first
    /// capture group. Here that group is the run of digits and dots after the label and whitespace.
    /// </summary>
    public static string RegexCumulativePerShare => UiMessages.Get("FdCorpActionRegexCumulativePerShare", @"累计每份派息\s+([\d.]+)");

    /// <summary>
    /// Two newlines leave one blank line between summary and detail, using the platform's line
    /// ending.
    /// </summary>
    public static string FormatSummaryDetail(string summary, string detail) => $"{summary}{Environment.NewLine}{Environment.NewLine}{detail}";
}
