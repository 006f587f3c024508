/*
 * Pulls six-digit fund codes out of report titles. Each code must sit in ASCII or full-width
 * parentheses, and the two kinds may be mixed. The parser also formats the codes, picks one for
 * the fee and NAV dialogs, and detects new-fund-review titles.
 */
using System.Text.RegularExpressions;

namespace Mivarel.Presentation;

/// <summary>研报标题 → 基金代码（与 Vue FundAnalysisList 对齐）。</summary>
public static partial class ResearchReportFundCodeParser
{
    public static string NewFundReviewTitlePrefix => ResearchReportListCopyPresenter.NewFundReviewTitlePrefix;

    [GeneratedRegex(@"[（(](\d{6})[）)]", RegexOptions.CultureInvariant)]
    private static partial Regex FundCodeRegex();

    public static IReadOnlyList<string> ExtractFundCodes(string? title)
    {
        if (string.IsNullOrWhiteSpace(title))
            return [];

        // Duplicates are dropped, and first-seen order is kept. For example,
        // "X（000001）(000002)（000001）" gives ["000001","000002"], which FormatFundCodesText joins
        // as "000001/000002".
        var codes = new List<string>();
        var seen = new HashSet<string>(StringComparer.Ordinal);
        foreach (Match m in FundCodeRegex().Matches(title))
        {
            var code = m.Groups[1].Value;
            if (seen.Add(code))
                codes.Add(code);
        }

        return codes;
    }

    public static string FormatFundCodesText(string? title)
    {
        var codes = ExtractFundCodes(title);
        return codes.Count == 0 ? "---" : string.Join("/", codes);
    }

    /// <summary>费率/净值弹窗用的单只代码（多份额时取首只，常见为 A 类）。</summary>
    public static string? ResolvePrimaryFundCode(string? title)
    {
        var codes = ExtractFundCodes(title);
        // A title with no code returns null.
        if (codes.Count == 0)
            return null;
        foreach (var code in codes)
        {
            if (code.EndsWith("A", StringComparison.OrdinalIgnoreCase))
                return code;
        }

        // Otherwise the first code in title order is used.
        return codes[0];
    }

    public static bool IsNewFundReviewTitle(string? title)
        => !string.IsNullOrWhiteSpace(title)
           && title.TrimStart().StartsWith(NewFundReviewTitlePrefix, StringComparison.Ordinal);
}
