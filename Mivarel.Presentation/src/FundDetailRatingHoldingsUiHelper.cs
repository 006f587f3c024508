/*
 * Turns loosely structured holdings text and tables from a fund rating into UI hints: numeric
 * insights pulled out of paragraphs, quarter and direction columns, a percent column with its
 * parsed values, and style chips. Every method is static, and the only shared state is three
 * precompiled regexes that all calls reuse. Header and cell text is matched against strings from
 * FundDetailRatingHoldingsUiCopyPresenter, so matching follows whatever text those properties
 * return. ShouldRenderAsStyleChips ties the style helpers together: it checks the section type,
 * then the previous heading or the header shape, and says yes only if TryExtractStyleChips
 * actually yields a chip.
 */
using System.Text.RegularExpressions;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

public static class FundDetailRatingHoldingsUiHelper
{
    /// <summary>
    /// Matches a signed decimal followed by optional spaces and "pp", such as "+1.5 pp" or "-3pp";
    /// group 1 holds the signed number.
    /// </summary>
    private static readonly Regex PpRegex = new(
        @"([+-]?\d+(?:\.\d+)?)\s*pp",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// Matches two unsigned numbers joined by one or more arrow, hyphen, '&gt;' or tilde
    /// characters, each number optionally followed by '%'. For example, "12.5% → 18%" captures 12.5
    /// and 18. The numbers carry no sign, so a hyphen used as the separator is never read as a
    /// minus.
    /// </summary>
    private static readonly Regex RangeRegex = new(
        @"(\d+(?:\.\d+)?)\s*%?\s*[→\->～~]+\s*(\d+(?:\.\d+)?)\s*%?",
        RegexOptions.Compiled);

    /// <summary>
    /// Matches Q1 to Q4 as a whole word in any case, so "q3" matches while "Q13" and "Q5" do not.
    /// </summary>
    private static readonly Regex QuarterRegex = new(
        @"\bQ([1-4])\b",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// Null or blank text is never a heading; otherwise the Style copy string is searched for with
    /// an ordinal comparison.
    /// </summary>
    public static bool IsStyleHeading(string text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return false;
        }

        return text.Trim().Contains(FundDetailRatingHoldingsUiCopyPresenter.Style, StringComparison.Ordinal);
    }

    /// <summary>
    /// Collects pp changes first, then ranges, then quarters, so results are grouped by kind in
    /// that order, and within each kind they follow the order of the text. The seen set holds
    /// kind-prefixed normalized labels, so a value repeated in the text yields only one insight.
    /// </summary>
    public static IReadOnlyList<HoldingsParagraphInsight> ExtractParagraphInsights(string text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return [];
        }

        var insights = new List<HoldingsParagraphInsight>();
        var seen = new HashSet<string>(StringComparer.Ordinal);

        foreach (Match match in PpRegex.Matches(text))
        {
            if (!double.TryParse(match.Groups[1].Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var value))
            {
                continue;
            }

            // Normalizes the number so that "1.50pp" and "+1.5 pp" both become "+1.5pp" and dedupe
            // together. Zero counts as up and gets a plus sign: "0pp" becomes "+0pp".
            var label = (value >= 0 ? "+" : string.Empty) + value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + "pp";
            var kind = value >= 0 ? HoldingsInsightKind.PpUp : HoldingsInsightKind.PpDown;
            // The "pp:" prefix keeps these keys apart from range and quarter keys in the shared
            // set.
            if (!seen.Add("pp:" + label))
            {
                continue;
            }

            insights.Add(new HoldingsParagraphInsight(kind, label, null, null));
        }

        foreach (Match match in RangeRegex.Matches(text))
        {
            if (!double.TryParse(match.Groups[1].Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var from)
                || !double.TryParse(match.Groups[2].Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var to))
            {
                continue;
            }

            // The label is rebuilt with one arrow style and explicit percent signs, so "10~20" and
            // "10% -> 20%" both read "10% → 20%" and dedupe as one insight.
            var label = $"{from.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)}% → {to.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)}%";
            if (!seen.Add("range:" + label))
            {
                continue;
            }

            insights.Add(new HoldingsParagraphInsight(HoldingsInsightKind.Range, label, from, to));
        }

        foreach (Match match in QuarterRegex.Matches(text))
        {
            // Rebuilding the label from the digit upper-cases it, so "q2" and "Q2" collapse into a
            // single "Q2" insight.
            var label = "Q" + match.Groups[1].Value;
            if (!seen.Add("q:" + label))
            {
                continue;
            }

            insights.Add(new HoldingsParagraphInsight(HoldingsInsightKind.Quarter, label, null, null));
        }

        return insights;
    }

    /// <summary>
    /// Returns column indexes ordered by quarter number, not by column position. When a quarter
    /// appears in several headers, the leftmost one wins. If fewer than two quarters are found, the
    /// result is empty. Example: headers ["Name","Q3","Q1"] put Q3 in slot 2 at index 1 and Q1 in
    /// slot 0 at index 2, giving [2,1].
    /// </summary>
    public static IReadOnlyList<int> FindQuarterColumnIndexes(IReadOnlyList<string> headers)
    {
        if (headers is null || headers.Count == 0)
        {
            return [];
        }

        var orderedQuarterIndexes = new int?[4];
        for (var i = 0; i < headers.Count; i++)
        {
            // Unlike QuarterRegex, this pattern has no word boundaries and allows spaces, so "Q 2"
            // or "Q3 holdings" match anywhere in the header.
            var match = Regex.Match(headers[i]?.Trim() ?? string.Empty, @"Q\s*([1-4])", RegexOptions.IgnoreCase);
            if (!match.Success)
            {
                continue;
            }

            // The capture is one of '1' to '4', so subtracting '1' gives a slot from 0 to 3 for
            // the four-element array.
            var slot = match.Groups[1].Value[0] - '1';
            if (slot is < 0 or >= 4)
            {
                continue;
            }

            // ??= keeps only the first column seen for each quarter.
            orderedQuarterIndexes[slot] ??= i;
        }

        return orderedQuarterIndexes
            .Count(x => x.HasValue) < 2
            ? []
            : orderedQuarterIndexes.Where(x => x.HasValue).Select(x => x!.Value).ToArray();
    }

    /// <summary>
    /// Up words and '+' are checked before down words and '-', so a cell holding both kinds of
    /// marker, such as "+3 / -1", is classed Up. A blank cell, or one with neither kind of marker,
    /// is Neutral.
    /// </summary>
    public static HoldingsDirectionTone ClassifyDirection(string? cell)
    {
        if (string.IsNullOrWhiteSpace(cell))
        {
            return HoldingsDirectionTone.Neutral;
        }

        var text = cell.Trim();
        if (text.Contains(FundDetailRatingHoldingsUiCopyPresenter.ToneUpZeng, StringComparison.Ordinal)
            || text.Contains(FundDetailRatingHoldingsUiCopyPresenter.ToneUpSheng, StringComparison.Ordinal)
            || text.Contains(FundDetailRatingHoldingsUiCopyPresenter.ToneUpShang, StringComparison.Ordinal)
            || text.Contains(FundDetailRatingHoldingsUiCopyPresenter.ToneUpJia, StringComparison.Ordinal)
            || text.Contains('+'))
        {
            return HoldingsDirectionTone.Up;
        }

        if (text.Contains(FundDetailRatingHoldingsUiCopyPresenter.ToneDownJian, StringComparison.Ordinal)
            || text.Contains(FundDetailRatingHoldingsUiCopyPresenter.ToneDownJiang, StringComparison.Ordinal)
            || text.Contains(FundDetailRatingHoldingsUiCopyPresenter.ToneDownXia, StringComparison.Ordinal)
            || text.Contains(FundDetailRatingHoldingsUiCopyPresenter.ToneDownQing, StringComparison.Ordinal)
            || text.Contains('-'))
        {
            return HoldingsDirectionTone.Down;
        }

        return HoldingsDirectionTone.Neutral;
    }

    /// <summary>
    /// Returns the first column whose trimmed header contains the Direction or Change copy string.
    /// Null header entries are treated as empty, and no match gives null.
    /// </summary>
    public static int? FindDirectionColumnIndex(IReadOnlyList<string>? headers)
    {
        if (headers is null)
        {
            return null;
        }

        for (var i = 0; i < headers.Count; i++)
        {
            var h = headers[i]?.Trim() ?? string.Empty;
            if (h.Contains(FundDetailRatingHoldingsUiCopyPresenter.Direction, StringComparison.Ordinal)
                || h.Contains(FundDetailRatingHoldingsUiCopyPresenter.Change, StringComparison.Ordinal))
            {
                return i;
            }
        }

        return null;
    }

    /// <summary>
    /// Prefers the first header that looks like a percent column. Failing that, it scores each
    /// column by how many row cells parse as percents and returns the best one if enough rows hit.
    /// Ties go to the leftmost column, because only a strictly higher count replaces the current
    /// best.
    /// </summary>
    public static int? FindPercentColumnIndex(
        IReadOnlyList<string>? headers,
        IReadOnlyList<IReadOnlyList<string>>? rows)
    {
        if (headers is not null)
        {
            for (var i = 0; i < headers.Count; i++)
            {
                if (LooksLikePercentHeader(headers[i]))
                {
                    return i;
                }
            }
        }

        // Width comes from the headers when they are given, otherwise from the first row. Short
        // rows read missing cells as empty, and empty cells never parse. A non-null but empty
        // header list gives width 0 and so null.
        var width = headers?.Count ?? (rows is { Count: > 0 } ? rows[0].Count : 0);
        if (width <= 0 || rows is null || rows.Count == 0)
        {
            return null;
        }

        var bestIndex = -1;
        var bestHits = 0;
        for (var col = 0; col < width; col++)
        {
            var hits = 0;
            foreach (var row in rows)
            {
                if (TryParsePercent(col < row.Count ? row[col] : string.Empty, out _))
                {
                    hits++;
                }
            }

            if (hits > bestHits)
            {
                bestHits = hits;
                bestIndex = col;
            }
        }

        // The threshold is half the row count rounded down, but at least 1. For example, 5 rows
        // need 2 hits, and 1 row needs 1 hit because 1/2 is 0 and Math.Max raises it to 1. Because
        // at least one hit is required, the -1 starting index is never returned.
        return bestHits >= Math.Max(1, rows.Count / 2) ? bestIndex : null;
    }

    /// <summary>
    /// True for blank-free headers containing '%' or the Share, Ratio or NavShare copy strings;
    /// null or blank headers are false.
    /// </summary>
    public static bool LooksLikePercentHeader(string? header)
    {
        if (string.IsNullOrWhiteSpace(header))
        {
            return false;
        }

        var h = header.Trim();
        return h.Contains('%')
               || h.Contains(FundDetailRatingHoldingsUiCopyPresenter.Share, StringComparison.Ordinal)
               || h.Contains(FundDetailRatingHoldingsUiCopyPresenter.Ratio, StringComparison.Ordinal)
               || h.Contains(FundDetailRatingHoldingsUiCopyPresenter.NavShare, StringComparison.Ordinal);
    }

    /// <summary>
    /// Parses a cell into a percent from 0 to 100. When false is returned, percent is left at 0.
    /// </summary>
    public static bool TryParsePercent(string? cell, out double percent)
    {
        percent = 0;
        if (string.IsNullOrWhiteSpace(cell))
        {
            return false;
        }

        // Every '%' is stripped before parsing, but the untouched cell is checked later to decide
        // whether to scale.
        var text = cell.Trim().Replace("%", string.Empty, StringComparison.Ordinal).Trim();
        // Parsing is tried with the invariant culture first, then falls back to the zh-CN culture.
        if (!double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var raw)
            && !double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.GetCultureInfo("zh-CN"), out raw))
        {
            return false;
        }

        // NumberStyles.Float accepts text such as "NaN" or "Infinity", and those values are
        // rejected here.
        if (double.IsNaN(raw) || double.IsInfinity(raw))
        {
            return false;
        }

        // A bare number whose magnitude is at most 1 is read as a fraction: "0.25" becomes 25,
        // while "0.25%" stays 0.25 and "12" stays 12. A bare "1" becomes 100.
        if (!cell.Contains('%', StringComparison.Ordinal) && Math.Abs(raw) <= 1)
        {
            raw *= 100;
        }

        // Negative values clamp to 0 and values over 100 clamp to 100; for example, "-0.3" scales
        // to -30 and then clamps to 0.
        percent = Math.Clamp(raw, 0, 100);
        return true;
    }

    /// <summary>
    /// Turns table rows into chip texts. A one-cell row becomes its trimmed text, and a wider row
    /// uses its first two cells as key and value, ignoring any further cells. Rows that are empty
    /// or have a blank value are dropped.
    /// </summary>
    public static IReadOnlyList<string> TryExtractStyleChips(
        IReadOnlyList<string>? headers,
        IReadOnlyList<IReadOnlyList<string>>? rows)
    {
        if (rows is null || rows.Count == 0)
        {
            return [];
        }

        var chips = new List<string>();
        foreach (var row in rows)
        {
            if (row.Count == 0)
            {
                continue;
            }

            if (row.Count == 1)
            {
                var single = row[0]?.Trim() ?? string.Empty;
                if (!string.IsNullOrWhiteSpace(single))
                {
                    chips.Add(single);
                }

                continue;
            }

            var key = row[0]?.Trim() ?? string.Empty;
            var value = row[1]?.Trim() ?? string.Empty;
            if (string.IsNullOrWhiteSpace(value))
            {
                continue;
            }

            // This branch takes rows whose key mentions Style or Conclusion, and every row of a
            // table whose headers look like a style table. Here a blank key, or a key exactly
            // equal to Conclusion, shows the value alone.
            if (key.Contains(FundDetailRatingHoldingsUiCopyPresenter.Style, StringComparison.Ordinal)
                || key.Contains(FundDetailRatingHoldingsUiCopyPresenter.Conclusion, StringComparison.Ordinal)
                || IsTwoColumnStyleTable(headers))
            {
                chips.Add(string.IsNullOrWhiteSpace(key) || key == FundDetailRatingHoldingsUiCopyPresenter.Conclusion
                    ? value
                    : FundDetailRatingHoldingsUiCopyPresenter.FormatStyleChip(key, value));
                continue;
            }

            // Rows outside that branch are always formatted as key plus value through
            // FormatStyleChip, even when the key is blank.
            if (!string.IsNullOrWhiteSpace(value))
            {
                chips.Add(FundDetailRatingHoldingsUiCopyPresenter.FormatStyleChip(key, value));
            }
        }

        return chips;
    }

    /// <summary>
    /// Needs at least two headers. They are joined with '|' and searched for the Dimension,
    /// Conclusion or Style copy strings, so a match can sit in any header, not just the first two.
    /// </summary>
    public static bool IsTwoColumnStyleTable(IReadOnlyList<string>? headers)
    {
        if (headers is null || headers.Count < 2)
        {
            return false;
        }

        var joined = string.Join('|', headers);
        return joined.Contains(FundDetailRatingHoldingsUiCopyPresenter.Dimension, StringComparison.Ordinal)
               || joined.Contains(FundDetailRatingHoldingsUiCopyPresenter.Conclusion, StringComparison.Ordinal)
               || joined.Contains(FundDetailRatingHoldingsUiCopyPresenter.Style, StringComparison.Ordinal);
    }

    public static bool ShouldRenderAsStyleChips(
        bool previousWasStyleHeading,
        FundRatingStructuredSection section)
    {
        // The type comparison ignores case, so "Table" also qualifies.
        if (!string.Equals(section.Type, "table", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // Either a preceding style heading or a style-shaped header row is enough to pass this
        // check.
        if (!previousWasStyleHeading && !IsTwoColumnStyleTable(section.Headers))
        {
            return false;
        }

        // The full chip extraction runs here only to learn whether at least one chip would result.
        return TryExtractStyleChips(section.Headers, section.Rows).Count > 0;
    }
}
