/*
 * Parses a research-article HTML page with regexes and string searches into a title, a source, a
 * time and text blocks. Parse first reads the <h1> title and the spans of the "source" block. It
 * then isolates the article_content div and splits that div into <p> blocks. If those blocks cover
 * too little of the visible text, they are replaced by a single block holding the whole body. The
 * HasComplexLayout flag marks bodies that contain tables, images, frames, video or SVG.
 */
using System.Net;
using System.Text.RegularExpressions;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>易天富研报 HTML 正文解析（正则解析，无 WebBrowser）。</summary>
public static partial class ResearchArticleHtmlParser
{
    /// <summary>
    /// These markers are matched case-insensitively as substrings of the article body.
    /// </summary>
    private static readonly string[] ComplexLayoutMarkers =
        ["<table", "<img", "<iframe", "<video", "<svg"];

    public static ResearchArticleContent Parse(string html, string fallbackTitle = "")
    {
        // Blank HTML returns no blocks and the default source. HasComplexLayout is false in this
        // case.
        if (string.IsNullOrWhiteSpace(html))
            return Empty(fallbackTitle);

        var title = ExtractTitle(html) ?? fallbackTitle;
        // The meta block holds date and source spans. The source is the second span when there are
        // at least two; otherwise it is the first span, or the research-center default.
        var source = ExtractMetaSpan(html, afterDate: true) ?? ResearchReportListCopyPresenter.ResearchCenterSource;
        var time = ExtractMetaSpan(html, afterDate: false) ?? string.Empty;

        var articleMatch = ArticleContentRegex().Match(html);
        // Without an article_content div there is no body to split, so the result has no blocks
        // and is flagged complex.
        if (!articleMatch.Success)
            return new ResearchArticleContent(title, source, time, [], HasComplexLayout: true);

        // The body runs from the tag's closing '>' to the first "</div>" after it, because the
        // match is non-greedy.
        var body = articleMatch.Groups["body"].Value;
        var complex = ComplexLayoutMarkers.Any(marker => body.Contains(marker, StringComparison.OrdinalIgnoreCase));
        var blocks = new List<ResearchArticleBlock>();

        foreach (Match paragraphMatch in ParagraphRegex().Matches(body))
        {
            var inner = paragraphMatch.Groups["inner"].Value;
            var text = DecodeHtml(StripTagsRegex().Replace(inner, string.Empty)).Trim();
            if (string.IsNullOrWhiteSpace(text))
                continue;
            // A paragraph counts as a lead if its raw inner HTML contains "<b" or "<strong" in any
            // case.
            var lead = inner.Contains("<b", StringComparison.OrdinalIgnoreCase)
                       || inner.Contains("<strong", StringComparison.OrdinalIgnoreCase);
            blocks.Add(new ResearchArticleBlock(lead ? ResearchArticleBlockKind.Lead : ResearchArticleBlockKind.Paragraph, text));
        }

        // 自写解析器常把 <p> 后正文整体吞成一个节点；补全整段可见文本。
        var wholeBody = DecodeHtml(StripTagsRegex().Replace(body, " ")).Trim();
        // Only non-whitespace characters are counted, so spacing differences between the two texts
        // do not skew the check.
        var paragraphChars = 0;
        foreach (var block in blocks)
            paragraphChars += CountSignificantChars(block.Text);
        var wholeChars = CountSignificantChars(wholeBody);
        // Example: paragraphs with 30 such characters against a body of 100 gives 30 < 50, so the
        // blocks are replaced. With 45 against 85, 45 is not below 42 (integer half), and the
        // 40/80 rule does not apply either, so the blocks are kept.
        if (!string.IsNullOrWhiteSpace(wholeBody)
            && (blocks.Count == 0 || paragraphChars < wholeChars / 2 || (paragraphChars < 40 && wholeChars > 80)))
        {
            blocks.Clear();
            blocks.Add(new ResearchArticleBlock(ResearchArticleBlockKind.Paragraph, wholeBody));
        }

        return new ResearchArticleContent(title, source, time, blocks, complex);
    }

    private static ResearchArticleContent Empty(string title)
        => new(title, ResearchReportListCopyPresenter.ResearchCenterSource, string.Empty, [], HasComplexLayout: false);

    [GeneratedRegex(@"class=""article_content""[^>]*>(?<body>.*?)</div>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant)]
    private static partial Regex ArticleContentRegex();

    [GeneratedRegex(@"<p[^>]*>(?<inner>.*?)</p>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant)]
    private static partial Regex ParagraphRegex();

    [GeneratedRegex(@"<[^>]+>", RegexOptions.CultureInvariant)]
    private static partial Regex StripTagsRegex();

    /// <summary>
    /// Only a bare "&lt;h1&gt;" tag with no attributes is found. A missing opening or closing tag
    /// returns null, and Parse then uses the fallback title.
    /// </summary>
    private static string? ExtractTitle(string html)
    {
        const string open = "<h1>";
        var start = html.IndexOf(open, StringComparison.OrdinalIgnoreCase);
        if (start < 0)
            return null;
        start += open.Length;
        var end = html.IndexOf("</h1>", start, StringComparison.OrdinalIgnoreCase);
        if (end < 0)
            return null;
        return DecodeHtml(html[start..end]).Trim();
    }

    private static string? ExtractMetaSpan(string html, bool afterDate)
    {
        var at = html.IndexOf("class=\"source\"", StringComparison.OrdinalIgnoreCase);
        if (at < 0)
            return null;
        // The meta text runs from the '>' after class="source" to the next "</div>".
        var close = html.IndexOf('>', at);
        if (close < 0)
            return null;
        var end = html.IndexOf("</div>", close, StringComparison.OrdinalIgnoreCase);
        if (end < 0)
            return null;
        var meta = html[(close + 1)..end];
        var spans = new List<string>();
        var searchFrom = 0;
        // Spans are taken in order. The first span that has no '>' or no "</span>" ends the scan,
        // and the spans found so far are kept.
        while (searchFrom < meta.Length)
        {
            var spanStart = meta.IndexOf("<span", searchFrom, StringComparison.OrdinalIgnoreCase);
            if (spanStart < 0)
                break;
            var res = meta.IndexOf('>', spanStart);
            if (res < 0)
                break;
            var spanEnd = meta.IndexOf("</span>", res, StringComparison.OrdinalIgnoreCase);
            if (spanEnd < 0)
                break;
            spans.Add(DecodeHtml(meta[(res + 1)..spanEnd]).Trim());
            searchFrom = spanEnd + "</span>".Length;
        }

        if (spans.Count == 0)
            return null;
        return afterDate && spans.Count >= 2 ? spans[1] : spans[0];
    }

    private static string DecodeHtml(string text)
        => WebUtility.HtmlDecode(text.Replace("&nbsp;", " ", StringComparison.OrdinalIgnoreCase));

    private static int CountSignificantChars(string? text)
    {
        // Null or empty text counts as 0.
        if (string.IsNullOrEmpty(text))
            return 0;
        var count = 0;
        foreach (var ch in text)
        {
            if (!char.IsWhiteSpace(ch))
                count++;
        }
        return count;
    }
}
