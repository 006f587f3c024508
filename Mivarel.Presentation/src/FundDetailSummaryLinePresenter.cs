/*
 * Turns a plain-text summary into numbered rank, name and value rows, one per non-blank line, or
 * into a single empty-state row.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>
/// 无结构化报告期时，把纯文本摘要按行拆成报告行：序号 / 名称 / 数值（以两个以上空白分隔，
/// 最后一段为数值）。空摘要给一行空态文案。
/// </summary>
public static class FundDetailSummaryLinePresenter
{
    public static IReadOnlyList<FundDetailLineItem> SplitSummaryLines(string? fallbackSummary, string emptySummary)
    {
        var lines = (fallbackSummary ?? string.Empty)
            .Split(['\r', '\n'], StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        if (lines.Length == 0)
        {
            return [new FundDetailLineItem(string.Empty, emptySummary, string.Empty)];
        }

        var items = new List<FundDetailLineItem>(lines.Length);
        foreach (var line in lines)
        {
            // Runs of two or more whitespace characters split the fields; "A  B  9.1%" gives name
            // "A B" and value 9.1%, while a single-spaced line stays whole as the name.
            var parts = Regex.Split(line, @"\s{2,}");
            // Ranks count only the kept lines, starting at 1.
            var rank = (items.Count + 1).ToString(CultureInfo.InvariantCulture);
            items.Add(parts.Length >= 2
                ? new FundDetailLineItem(rank, string.Join(" ", parts[..^1]), parts[^1])
                : new FundDetailLineItem(rank, line, string.Empty));
        }
        return items;
    }
}
