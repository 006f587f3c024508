/*
 * Turns a fee table into three displays: structured table content for a grid, a one-line rate
 * summary, and a plain-text block with padded columns. Each public builder first returns the
 * loading copy when the data is not loaded, and the empty copy when the table is null or has no
 * items. BuildBodyText puts a message before the padded rows. That message joins the summary line
 * with an insight notice: a declare-date line, a fee-type count and reference subscribe and redeem
 * lines. Cell turns blank values into "--", and the notice code drops "--" values so that missing
 * data is left out of the prose.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

public static class FundDetailSgshFeePresenter
{
    /// <summary>
    /// The column order here must match the five cells built per row in BuildStructured and
    /// BuildBodyText, because FormatRow pairs cells with widths by index.
    /// </summary>
    private static readonly string[] TableHeaders =
    [
        FundDetailSgshFeeCopyPresenter.FeeType,
        FundDetailSgshFeeCopyPresenter.ChargeMode,
        FundDetailSgshFeeCopyPresenter.AmountRange,
        FundDetailSgshFeeCopyPresenter.HoldingRange,
        FundDetailSgshFeeCopyPresenter.FeeRate
    ];

    public static FundDetailBottomInfoContent BuildStructured(
        FundSgshTable? table,
        bool loaded,
        string? declareDateNotice = null)
    {
        if (!loaded)
        {
            return FundDetailBottomInfoContent.Message(FundDetailEmptyCopyPresenter.FeeLoading);
        }

        if (table is null || table.Items.Count == 0)
        {
            return FundDetailBottomInfoContent.Message(FundDetailEmptyCopyPresenter.FeeEmpty);
        }

        // Odd indices get the alternate stripe, so rows 1, 3 and 5 are shaded and rows 0, 2 and 4
        // are not.
        var rows = table.Items.Select((item, index) => new FundDetailBottomInfoTableRow(
            [
                Cell(item.FeeType),
                Cell(item.ChargeMode),
                Cell(item.AmountTier),
                Cell(item.HoldingTier),
                Cell(item.RateText)
            ],
            IsHeader: false,
            IsZebraAlt: index % 2 == 1)).ToList();

        // A Table-kind content carries no message text and empty key-value and manager-card lists.
        // Only the headers, rows and fee column layout are filled.
        return new FundDetailBottomInfoContent(FundDetailBottomInfoContentKind.Table,
            string.Empty,
            TableHeaders,
            rows,
            Array.Empty<FundDetailBottomInfoKvItem>(),
            Array.Empty<FundDetailBottomInfoManagerCard>())
        {
            TableColumns = FundDetailOtherInfoTableLayout.FeeColumns
        };
    }

    public static string BuildSummaryLine(FundSgshTable? table, bool loaded)
    {
        if (!loaded)
        {
            return FundDetailEmptyCopyPresenter.FeeLoading;
        }

        if (table is null || table.Items.Count == 0)
        {
            return FundDetailEmptyCopyPresenter.FeeEmpty;
        }

        var parts = new List<string>();
        // A Subscribe match is always preferred; an Offer row is used only when no fee type
        // contains Subscribe. BuildInsightNotice differs: it takes whichever of the two comes
        // first.
        var subscribe = table.Items.FirstOrDefault(item => item.FeeType.Contains(FundDetailSgshFeeCopyPresenter.Subscribe, StringComparison.Ordinal))
                        ?? table.Items.FirstOrDefault(item => item.FeeType.Contains(FundDetailSgshFeeCopyPresenter.Offer, StringComparison.Ordinal));
        var redeem = table.Items.FirstOrDefault(item => item.FeeType.Contains(FundDetailSgshFeeCopyPresenter.Redeem, StringComparison.Ordinal));
        var management = table.Items.FirstOrDefault(item => item.FeeType.Contains(FundDetailSgshFeeCopyPresenter.Management, StringComparison.Ordinal));

        if (subscribe is not null)
        {
            parts.Add(FundDetailSgshFeeCopyPresenter.FormatSubscribeRate(Cell(subscribe.RateText)));
        }

        if (redeem is not null)
        {
            parts.Add(FundDetailSgshFeeCopyPresenter.FormatRedeemRate(Cell(redeem.RateText)));
        }

        if (management is not null)
        {
            parts.Add(FundDetailSgshFeeCopyPresenter.FormatManagementRate(Cell(management.RateText)));
        }

        // If items exist but none match the three fee kinds, the empty copy is returned rather
        // than an empty string.
        return parts.Count > 0 ? string.Join(" · ", parts) : FundDetailEmptyCopyPresenter.FeeEmpty;
    }

    private static string BuildTableInsightMessage(FundSgshTable table, string? declareDateNotice)
    {
        var summary = BuildSummaryLine(table, loaded: true);
        var notice = BuildInsightNotice(table, declareDateNotice);
        if (string.IsNullOrWhiteSpace(notice))
        {
            return summary;
        }

        // Two newlines leave a blank line between the summary and the notice block.
        return summary + Environment.NewLine + Environment.NewLine + notice;
    }

    public static string BuildBodyText(FundSgshTable? table, bool loaded)
    {
        if (!loaded)
        {
            return FundDetailEmptyCopyPresenter.FeeLoading;
        }

        if (table is null || table.Items.Count == 0)
        {
            return FundDetailEmptyCopyPresenter.FeeEmpty;
        }

        var message = BuildTableInsightMessage(table, null);
        // Pad never truncates, so a cell wider than its width here pushes the later columns of
        // that line to the right.
        var widths = new[] { 8, 8, 16, 12, 10 };
        var lines = new List<string>();
        if (!string.IsNullOrWhiteSpace(message))
        {
            lines.Add(message);
        }

        lines.Add(FormatRow(TableHeaders, widths));
        foreach (var item in table.Items)
        {
            lines.Add(FormatRow(
                [
                    Cell(item.FeeType),
                    Cell(item.ChargeMode),
                    Cell(item.AmountTier),
                    Cell(item.HoldingTier),
                    Cell(item.RateText)
                ],
                widths));
        }

        return string.Join(Environment.NewLine, lines);
    }

    private static string BuildInsightNotice(FundSgshTable table, string? fallback)
    {
        var sb = new System.Text.StringBuilder();
        var declareNotice = BuildDeclareDateNotice(table.DeclareDate, fallback);
        if (!string.IsNullOrWhiteSpace(declareNotice))
        {
            sb.AppendLine(declareNotice);
        }

        // Placeholder cells are excluded before the ordinal Distinct, so rows with blank fee types
        // do not add a "--" entry to the listed types. They still count in Items.Count.
        var feeTypes = table.Items
            .Select(item => Cell(item.FeeType))
            .Where(value => value != "--")
            .Distinct(StringComparer.Ordinal)
            .ToList();
        sb.AppendLine(FundDetailSgshFeeCopyPresenter.FormatFeeSummary(table.Items.Count, feeTypes));

        // The first item containing either Subscribe or Offer wins. An Offer row listed before a
        // Subscribe row is chosen here, while BuildSummaryLine would pick the Subscribe row.
        var subscribe = table.Items.FirstOrDefault(item =>
            item.FeeType.Contains(FundDetailSgshFeeCopyPresenter.Subscribe, StringComparison.Ordinal)
            || item.FeeType.Contains(FundDetailSgshFeeCopyPresenter.Offer, StringComparison.Ordinal));
        var redeem = table.Items.FirstOrDefault(item => item.FeeType.Contains(FundDetailSgshFeeCopyPresenter.Redeem, StringComparison.Ordinal));

        if (subscribe is not null)
        {
            var charge = Cell(subscribe.ChargeMode);
            var amount = Cell(subscribe.AmountTier);
            // For example, charge "--" and amount "100万以下" give the suffix "100万以下". When both are
            // "--" the suffix is empty and the variant without a suffix is used.
            var suffix = string.Join(" ", new[] { charge, amount }.Where(part => part != "--"));
            sb.AppendLine(string.IsNullOrWhiteSpace(suffix)
                ? FundDetailSgshFeeCopyPresenter.FormatRefSubscribe(Cell(subscribe.RateText))
                : FundDetailSgshFeeCopyPresenter.FormatRefSubscribeWithSuffix(Cell(subscribe.RateText), suffix));
        }

        if (redeem is not null)
        {
            var holding = Cell(redeem.HoldingTier);
            sb.AppendLine(holding == "--"
                ? FundDetailSgshFeeCopyPresenter.FormatRefRedeem(Cell(redeem.RateText))
                : FundDetailSgshFeeCopyPresenter.FormatRefRedeemWithHolding(Cell(redeem.RateText), holding));
        }

        // Trim removes the trailing newline left by the last AppendLine.
        return sb.ToString().Trim();
    }

    private static string BuildDeclareDateNotice(string? declareDate, string? fallback)
    {
        // A date of "---" counts as missing, just like a blank one, so the fallback notice is
        // tried next.
        if (!string.IsNullOrWhiteSpace(declareDate) && declareDate != "---")
        {
            return FundDetailSgshFeeCopyPresenter.FormatFeeDeclareDate(declareDate.Trim());
        }

        if (!string.IsNullOrWhiteSpace(fallback))
        {
            return fallback.Trim();
        }

        return string.Empty;
    }
    private static string FormatRow(IReadOnlyList<string> cells, IReadOnlyList<int> widths)
    {
        var parts = new List<string>();
        // The loop stops at the shorter of the two lists, so surplus cells or widths are ignored.
        for (var i = 0; i < cells.Count && i < widths.Count; i++)
        {
            parts.Add(Pad(cells[i], widths[i]));
        }

        return string.Join("  ", parts);
    }

    private static string Pad(string? text, int width)
    {
        // Padding uses the measured display width, not the character count. A value measuring 3 at
        // width 8 gets 5 spaces, and a value measuring 8 or more is returned unchanged.
        var value = string.IsNullOrWhiteSpace(text) ? "--" : text.Trim();
        var visualWidth = FundDetailDisplayWidthPresenter.Measure(value);
        if (visualWidth >= width)
        {
            return value;
        }
        return value + new string(' ', width - visualWidth);
    }

    private static string Cell(string? value)
    {
        return string.IsNullOrWhiteSpace(value) ? "--" : value.Trim();
    }
}
