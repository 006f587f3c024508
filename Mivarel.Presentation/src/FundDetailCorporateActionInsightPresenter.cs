/*
 * Turns the raw text of the dividend and split tables into a one-line summary and a short
 * multi-line reading. Each public entry point first classifies the text as loading, empty or data.
 * ParseDataLines then strips blank, header and cumulative footer lines, leaving one string per
 * record, and the first record is taken as the latest. The summary counts records dated within
 * three years, or all records when none are, and adds the cumulative dividend or the latest split
 * hint. The table insight returns the summary alone for loading or empty states, otherwise it
 * appends Build's detail after a blank line.
 */
namespace Mivarel.Presentation;

using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>基金详情 Tab「分红」「拆分」解读与摘要（平台无关）。</summary>
public static class FundDetailCorporateActionInsightPresenter
{
    /// <summary>
    /// Returns DividendEmptyDetail for blank, none-yet, loading-labelled or header-only text,
    /// otherwise the block assembled by Build.
    /// </summary>
    public static string BuildDividend(string dividendText) =>
        Build(dividendText,
            FundDetailEmptyCopyPresenter.DividendEmptyDetail,
            FundDetailCorporateActionInsightCopyPresenter.DividendSummary,
            FundDetailCorporateActionInsightCopyPresenter.LatestDividend,
            FundDetailCorporateActionInsightCopyPresenter.HistoryDividend);

    public static string BuildDividendSummaryLine(string dividendText, string? cumulativeDividendText)
    {
        // Null or blank text counts as loading rather than empty. This test runs before the
        // NoneYet test, so text with both a loading phrase and NoneYet reads as loading.
        if (string.IsNullOrWhiteSpace(dividendText) || FundDetailEmptyCopyPresenter.LooksLikeLoading(dividendText))
        {
            return FundDetailEmptyCopyPresenter.DividendLoading;
        }

        if (dividendText.Contains(FundDetailCorporateActionInsightCopyPresenter.NoneYet, StringComparison.Ordinal))
        {
            return FundDetailEmptyCopyPresenter.DividendEmpty;
        }

        // Text holding only header and footer lines parses to nothing and is reported as empty.
        var lines = ParseDataLines(dividendText);
        if (lines.Length == 0)
        {
            return FundDetailEmptyCopyPresenter.DividendEmpty;
        }

        // Only rows that begin with a yyyy-MM-dd date can count as recent. Undated rows still
        // count toward lines.Length in the fallback branch.
        var recent = CountRecentWithinYears(lines, 3);
        var cumulative = ResolveCumulativeDisplay(cumulativeDividendText, dividendText);
        var parts = new List<string>();

        // Example: five rows, two dated within three years, give the three-year count 2. With none
        // recent they give the history count 5, so the two counts never appear together.
        if (recent > 0)
        {
            parts.Add(FundDetailCorporateActionInsightCopyPresenter.FormatRecent3yCount(recent));
        }
        else
        {
            parts.Add(FundDetailCorporateActionInsightCopyPresenter.FormatHistoryDividendCount(
                lines.Length));
        }

        // The cumulative part is omitted when neither the passed text nor a per-share footer in
        // the raw text yields a value.
        if (!string.IsNullOrWhiteSpace(cumulative))
        {
            parts.Add(FundDetailCorporateActionInsightCopyPresenter.FormatCumulativeDividend(cumulative));
        }

        return string.Join(" · ", parts);
    }

    /// <summary>列表下方完整解读：摘要行 + 空行 + 分段文案（与表格几何对齐）。</summary>
    public static string BuildDividendTableInsight(string dividendText, string? cumulativeDividendText)
    {
        var summary = BuildDividendSummaryLine(dividendText, cumulativeDividendText);
        // Loading and empty states have no detail block, so the short message is returned on its
        // own without a blank line.
        if (summary == FundDetailEmptyCopyPresenter.DividendLoading
            || summary == FundDetailEmptyCopyPresenter.DividendEmpty)
        {
            return summary;
        }

        var detail = BuildDividend(dividendText);
        // Build runs its own empty tests, including the Loading label, and when it yields the
        // empty detail only the summary is shown.
        if (detail == FundDetailEmptyCopyPresenter.DividendEmptyDetail)
        {
            return summary;
        }

        return FundDetailCorporateActionInsightCopyPresenter.FormatSummaryDetail(summary, detail);
    }

    public static string BuildSplit(string splitText) =>
        Build(splitText,
            FundDetailEmptyCopyPresenter.SplitEmptyDetail,
            FundDetailCorporateActionInsightCopyPresenter.SplitSummary,
            FundDetailCorporateActionInsightCopyPresenter.LatestSplit,
            FundDetailCorporateActionInsightCopyPresenter.HistorySplit);

    public static string BuildSplitSummaryLine(string splitText)
    {
        // Same state order as the dividend summary: blank or loading text first, then NoneYet,
        // then no data rows.
        if (string.IsNullOrWhiteSpace(splitText) || FundDetailEmptyCopyPresenter.LooksLikeLoading(splitText))
        {
            return FundDetailEmptyCopyPresenter.SplitLoading;
        }

        if (splitText.Contains(FundDetailCorporateActionInsightCopyPresenter.NoneYet, StringComparison.Ordinal))
        {
            return FundDetailEmptyCopyPresenter.SplitEmpty;
        }

        var lines = ParseDataLines(splitText);
        if (lines.Length == 0)
        {
            return FundDetailEmptyCopyPresenter.SplitEmpty;
        }

        var recent = CountRecentWithinYears(lines, 3);
        // lines[0] is the latest split. Its hint is a date, with the ratio appended when a fourth
        // column is present.
        var latest = FormatLatestSplitHint(lines[0]);
        var parts = new List<string>();

        if (recent > 0)
        {
            parts.Add(FundDetailCorporateActionInsightCopyPresenter.FormatRecent3yCount(recent));
        }
        else
        {
            parts.Add(FundDetailCorporateActionInsightCopyPresenter.FormatHistorySplitCount(lines.Length));
        }

        if (!string.IsNullOrWhiteSpace(latest))
        {
            parts.Add(FundDetailCorporateActionInsightCopyPresenter.FormatLatestHint(latest));
        }

        return string.Join(" · ", parts);
    }

    /// <summary>列表下方完整解读：摘要行 + 空行 + 分段文案（与表格几何对齐）。</summary>
    public static string BuildSplitTableInsight(string splitText)
    {
        var summary = BuildSplitSummaryLine(splitText);
        if (summary == FundDetailEmptyCopyPresenter.SplitLoading
            || summary == FundDetailEmptyCopyPresenter.SplitEmpty)
        {
            return summary;
        }

        var detail = BuildSplit(splitText);
        if (detail == FundDetailEmptyCopyPresenter.SplitEmptyDetail)
        {
            return summary;
        }

        return FundDetailCorporateActionInsightCopyPresenter.FormatSummaryDetail(summary, detail);
    }

    private static string Build(
        string rawText,
        string emptyMessage,
        string title,
        string latestLabel,
        string countLabel)
    {
        // Loading is detected here only by the Loading label, not by LooksLikeLoading as in the
        // summary methods.
        if (string.IsNullOrWhiteSpace(rawText) ||
            rawText.Contains(FundDetailCorporateActionInsightCopyPresenter.NoneYet, StringComparison.Ordinal) ||
            rawText.Contains(FundDetailCorporateActionInsightCopyPresenter.Loading, StringComparison.Ordinal))
        {
            return emptyMessage;
        }

        var lines = ParseDataLines(rawText);
        if (lines.Length == 0)
        {
            return emptyMessage;
        }

        // Example: five rows give the title, the count sentence with 5, the latest row, the
        // previous row and the rest sentence with 3. Two rows omit the rest sentence, and one row
        // keeps only title, count and latest.
        var builder = new StringBuilder();
        builder.AppendLine(title);
        builder.AppendLine(FundDetailCorporateActionInsightCopyPresenter.FormatCountSentence(countLabel, lines.Length));
        builder.AppendLine(FundDetailCorporateActionInsightCopyPresenter.FormatLatestLine(latestLabel, CompactLine(lines[0])));
        if (lines.Length > 1)
        {
            builder.AppendLine(FundDetailCorporateActionInsightCopyPresenter.FormatPreviousLine(CompactLine(lines[1])));
        }

        if (lines.Length > 2)
        {
            builder.AppendLine(FundDetailCorporateActionInsightCopyPresenter.FormatRestInTable(lines.Length - 2));
        }

        // Trim drops the trailing line break left by the last AppendLine.
        return builder.ToString().Trim();
    }

    private static string[] ParseDataLines(string rawText)
    {
        if (string.IsNullOrWhiteSpace(rawText))
        {
            return [];
        }

        // Splitting on CR and LF separately with RemoveEmptyEntries handles CRLF, LF and CR
        // endings alike. Trimmed entries mean the later filters see only content.
        return rawText
            .Split(['\r', '\n'], StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Where(line => !string.IsNullOrWhiteSpace(line))
            .Where(line => !LooksLikeHeader(line))
            .Where(line => !LooksLikeCumulativeFooter(line))
            .ToArray();
    }

    private static bool LooksLikeHeader(string line) =>
        line.Contains(FundDetailCorporateActionInsightCopyPresenter.AnnounceDate, StringComparison.Ordinal) ||
        line.Contains(FundDetailCorporateActionInsightCopyPresenter.AnnounceDay, StringComparison.Ordinal) ||
        line.Contains(FundDetailCorporateActionInsightCopyPresenter.DividendPerUnit, StringComparison.Ordinal) ||
        line.Contains(FundDetailCorporateActionInsightCopyPresenter.PayoutPerShare, StringComparison.Ordinal) ||
        line.Contains(FundDetailCorporateActionInsightCopyPresenter.SplitDate, StringComparison.Ordinal) ||
        line.Contains(FundDetailCorporateActionInsightCopyPresenter.SplitRatio, StringComparison.Ordinal) ||
        line.Contains(FundDetailCorporateActionInsightCopyPresenter.ConvertDate, StringComparison.Ordinal) ||
        line.Contains(FundDetailCorporateActionInsightCopyPresenter.SplitType, StringComparison.Ordinal) ||
        line.Contains(FundDetailCorporateActionInsightCopyPresenter.ConvertNav, StringComparison.Ordinal);

    private static bool LooksLikeCumulativeFooter(string line) =>
        line.Contains(FundDetailCorporateActionInsightCopyPresenter.CumulativePerShare, StringComparison.Ordinal) ||
        line.Contains(FundDetailCorporateActionInsightCopyPresenter.CumulativeDividend, StringComparison.Ordinal);

    private static int CountRecentWithinYears(IReadOnlyList<string> lines, int years)
    {
        // The cutoff is local midnight today minus the given years. Parsed dates also fall at
        // midnight and the comparison is inclusive, so a row dated exactly three years ago counts.
        var cutoff = DateTime.Today.AddYears(-years);
        var count = 0;
        foreach (var line in lines)
        {
            var dateText = ExtractLeadingDate(line);
            if (dateText == null)
            {
                continue;
            }

            // Strings shaped like dates but invalid, such as month 13, fail TryParse and are
            // skipped instead of throwing.
            if (DateTime.TryParse(
                    dateText,
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.None,
                    out var date) &&
                date >= cutoff)
            {
                count++;
            }
        }

        return count;
    }

    private static string? ExtractLeadingDate(string line)
    {
        // Only a date at the very start of the trimmed row is taken, and a date in a later column
        // is ignored.
        var match = Regex.Match(line.Trim(), @"^(\d{4}-\d{2}-\d{2})");
        return match.Success ? match.Groups[1].Value : null;
    }

    private static string? ResolveCumulativeDisplay(string? cumulativeDividendText, string? dividendText)
    {
        // The passed value wins unless it is blank, equals EmptyText before trimming, or contains
        // NoneYet. In that case it is returned trimmed.
        if (!string.IsNullOrWhiteSpace(cumulativeDividendText) &&
            cumulativeDividendText != FundDetailCorporateActionInsightCopyPresenter.EmptyText &&
            !cumulativeDividendText.Contains(FundDetailCorporateActionInsightCopyPresenter.NoneYet, StringComparison.Ordinal))
        {
            return cumulativeDividendText.Trim();
        }

        if (string.IsNullOrWhiteSpace(dividendText))
        {
            return null;
        }

        // The fallback scans only per-share footer lines, not the CumulativeDividend footer, and
        // returns the first captured number alone, without its label.
        foreach (var line in dividendText.Split(['\r', '\n'], StringSplitOptions.RemoveEmptyEntries))
        {
            if (!line.Contains(FundDetailCorporateActionInsightCopyPresenter.CumulativePerShare, StringComparison.Ordinal))
            {
                continue;
            }

            var match = Regex.Match(line, FundDetailCorporateActionInsightCopyPresenter.RegexCumulativePerShare);
            if (match.Success)
            {
                return match.Groups[1].Value;
            }
        }

        return null;
    }

    private static string FormatLatestSplitHint(string line)
    {
        // Columns are separated by two or more whitespace characters, so a single space inside a
        // cell keeps that cell whole.
        var parts = Regex.Split(line.Trim(), @"\s{2,}");
        if (parts.Length == 0)
        {
            return CompactLine(line);
        }

        // Example: for columns [a, d, x, r] where d is date-shaped, the result is the ratio line
        // with d and r. For [d, x] where x is not a date, the result is d. A fourth column of "--"
        // means no ratio.
        var date = parts.Length > 1 && LooksLikeDate(parts[1]) ? parts[1] : parts[0];
        var ratio = parts.Length > 3 && parts[3] != "--" ? parts[3] : null;
        if (ratio != null)
        {
            return FundDetailCorporateActionInsightCopyPresenter.FormatSplitRatioLine(date, ratio);
        }

        return date;
    }

    private static bool LooksLikeDate(string token) =>
        Regex.IsMatch(token, @"^\d{4}-\d{2}-\d{2}$");

    private static string CompactLine(string line)
    {
        // Column gaps become " / ". Text over 120 characters keeps 117 of them plus "...", 120 in
        // total.
        var text = Regex.Replace(line.Trim(), @"\s{2,}", " / ");
        return text.Length <= 120 ? text : text[..117] + "...";
    }
}
