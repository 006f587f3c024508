/*
 * Finds the first table section whose headers include a name column and a weight column, then
 * turns its rows into up to ten ranked progress-bar rows. FromSections checks sections in order
 * and returns the first non-empty result from FromTable. FromTable finds columns by substring
 * needles, drops rows with a blank name or an unparsable weight, and picks a bar brush from an
 * optional signed change column. A table that yields fewer than three parsed rows, or whose
 * largest weight is not positive, produces an empty list, and the search moves on to the next
 * section.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>
/// 从 <see cref="FundRatingStructuredSection"/> 表格中解析持仓表（需含名称列与权重列，较上期列可选），
/// 投影为头部 10 条、按最大权重归一化的进度条数据；较上期为正显示红色，为负显示绿色。
/// 上游表里的 92.24 / +0.40 等是百分点数字，本 presenter 严格解析这种字面写法，不当成 0~1 比例处理。
/// </summary>
public static class FundDetailHoldingsRankPresenter
{
    /// <summary>按 <see cref="FundRatingStructuredSection"/> 列表投影为横向进度条行；无合适表格时返回空集合（视图据此隐藏整块）。</summary>
    public static IReadOnlyList<FundDetailHoldingsRankBar> FromSections(IReadOnlyList<FundRatingStructuredSection> sections)
    {
        if (sections == null || sections.Count == 0)
        {
            return Array.Empty<FundDetailHoldingsRankBar>();
        }

        foreach (var section in sections)
        {
            // Sections are matched on their type with a case-insensitive comparison, so "Table"
            // and "TABLE" also qualify; every other section type is skipped.
            if (!string.Equals(section.Type, "table", StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            var bars = FromTable(section.Headers, section.Rows);
            // An empty result from a table is not final: later table sections are still tried, and
            // only the first non-empty one is returned.
            if (bars.Count > 0)
            {
                return bars;
            }
        }

        return Array.Empty<FundDetailHoldingsRankBar>();
    }

    private static IReadOnlyList<FundDetailHoldingsRankBar> FromTable(
        IReadOnlyList<string> headers,
        IReadOnlyList<IReadOnlyList<string>> rows)
    {
        if (headers == null || rows == null || headers.Count == 0 || rows.Count == 0)
        {
            return Array.Empty<FundDetailHoldingsRankBar>();
        }

        var nameIndex = FindHeader(headers, FundDetailHoldingsRankCopyPresenter.NameHeaderNeedles);
        var weightIndex = FindHeader(headers, FundDetailHoldingsRankCopyPresenter.WeightHeaderNeedles);
        // Both the name and the weight column are required; a missing change column only means no
        // bar gets a brush.
        if (nameIndex is not { } ni || weightIndex is not { } wi)
        {
            return Array.Empty<FundDetailHoldingsRankBar>();
        }

        var changeIndex = FindHeader(headers, FundDetailHoldingsRankCopyPresenter.ChangeHeaderNeedles);

        var parsed = new List<(string Name, double Weight, string? BarBrushHex)>();
        foreach (var row in rows)
        {
            // A row shorter than the name index gets an empty name, so it is dropped by the check
            // below rather than throwing.
            var name = ni < row.Count ? (row[ni] ?? string.Empty).Trim() : string.Empty;
            var weightCell = wi < row.Count ? row[wi] ?? string.Empty : string.Empty;
            if (string.IsNullOrWhiteSpace(name) || !TryParseWeight(weightCell, out var weight))
            {
                continue;
            }

            string? brush = null;
            // The brush is set only when the change column exists, this row reaches it, and its
            // cell parses; zero change leaves the brush null, the same as an unparsable cell.
            if (changeIndex is { } ci && ci < row.Count && TryParseSignedChange(row[ci], out var change))
            {
                brush = change > 0 ? "#FFE07070" : change < 0 ? "#FF6BCB77" : null;
            }

            parsed.Add((name, weight, brush));
        }

        // Rows are kept in table order and are not sorted, so Rank is the row's position among the
        // parsed rows, not its order by weight.
        if (parsed.Count < 3)
        {
            return Array.Empty<FundDetailHoldingsRankBar>();
        }

        // The maximum is taken over all parsed rows, including any beyond the first ten. For
        // weights 92.24, 46.12 and 10, the ratios are 1, 0.5 and about 0.108.
        var max = parsed.Max(p => p.Weight);
        if (max <= 0)
        {
            return Array.Empty<FundDetailHoldingsRankBar>();
        }

        return parsed.Take(10)
            .Select((item, i) => new FundDetailHoldingsRankBar(
                Rank: i + 1,
                Name: item.Name,
                WeightPct: item.Weight,
                BarRatio: Math.Clamp(item.Weight / max, 0d, 1d),
                BarBrushHex: item.BarBrushHex))
            .ToList();
    }

    /// <summary>
    /// Scans headers in order and returns the first header that contains any needle, so header
    /// position outranks needle order; matching is ordinal and case-sensitive, and null headers
    /// count as empty.
    /// </summary>
    private static int? FindHeader(IReadOnlyList<string> headers, IReadOnlyList<string> needles)
    {
        for (var i = 0; i < headers.Count; i++)
        {
            var header = headers[i] ?? string.Empty;
            foreach (var needle in needles)
            {
                if (header.Contains(needle, StringComparison.Ordinal))
                {
                    return i;
                }
            }
        }

        return null;
    }

    private static bool TryParseWeight(string cell, out double weight)
    {
        weight = 0d;
        if (string.IsNullOrWhiteSpace(cell))
        {
            return false;
        }

        // TrimEnd strips every trailing '%', so "92.24%" parses as 92.24 percentage points;
        // NumberStyles.Float accepts a leading sign, such as "+0.40".
        var raw = cell.Trim().TrimEnd('%').Trim();
        if (!double.TryParse(raw, NumberStyles.Float, CultureInfo.InvariantCulture, out var parsed)
            && !double.TryParse(raw, NumberStyles.Float, CultureInfo.GetCultureInfo("zh-CN"), out parsed))
        {
            return false;
        }

        // Rejects NaN and infinity, including text like "NaN" and values too large for a double.
        if (!double.IsFinite(parsed))
        {
            return false;
        }

        weight = parsed;
        return true;
    }

    /// <summary>
    /// Uses the same parsing as TryParseWeight; only the sign of the result is used, to choose the
    /// brush.
    /// </summary>
    private static bool TryParseSignedChange(string cell, out double change)
    {
        change = 0d;
        if (string.IsNullOrWhiteSpace(cell))
        {
            return false;
        }

        var raw = cell.Trim().TrimEnd('%').Trim();
        if (!double.TryParse(raw, NumberStyles.Float, CultureInfo.InvariantCulture, out var parsed)
            && !double.TryParse(raw, NumberStyles.Float, CultureInfo.GetCultureInfo("zh-CN"), out parsed))
        {
            return false;
        }

        if (!double.IsFinite(parsed))
        {
            return false;
        }

        change = parsed;
        return true;
    }
}
