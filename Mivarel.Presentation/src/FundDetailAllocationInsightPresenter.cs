/*
 * Turns a fund report's disclosed industry or asset lines into one insight string joined with " ·
 * ". Each line's value text is parsed as a percentage, entries of zero or below are dropped, and
 * the rest are sorted by weight, largest first. That sorted list feeds the total, the top-three
 * concentration, the stock, bond and cash weights grouped by keyword, and comparisons with an
 * optional previous report. The previous report is reparsed the same way, so both sides are ranked
 * alike. All wording comes from FundDetailAllocationInsightCopyPresenter; this class only picks
 * which phrases apply and which numbers go into them.
 */
using System.Linq;
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

public static class FundDetailAllocationInsightPresenter
{
    public static string BuildIndustry(
        FundDetailReportSummary? report,
        FundDetailReportSummary? previousReport = null)
    {
        // A null or empty report gives an empty string; otherwise the disclosure count is always
        // the first part.
        if (report is null || report.Lines.Count == 0)
            return string.Empty;

        // The count uses every line, including ones whose weight fails to parse or is zero, so it
        // can exceed the number of weighted lines.
        var parts = new List<string>
        {
            FundDetailAllocationInsightCopyPresenter.FormatDiscloseIndustryCount(report.Lines.Count),
        };

        var weighted = ParseWeightedLines(report.Lines);
        // If no line has a positive weight, the result is the count part alone.
        if (weighted.Count > 0)
        {
            // The total sums only positive parsed weights, so it need not equal 100.
            var total = weighted.Sum(item => item.Weight);
            parts.Add(FundDetailAllocationInsightCopyPresenter.FormatTotalApprox(total));

            // Concentration needs at least three weighted lines: 30+15+12=57 is Elevated (≥55),
            // 20+10+8=38 is Medium (≥35), and anything lower is Dispersed.
            if (weighted.Count >= 3)
            {
                var top3 = weighted.Take(3).Sum(item => item.Weight);
                var concentration = top3 >= 55d
                    ? FundDetailAllocationInsightCopyPresenter.Elevated
                    : top3 >= 35d
                        ? FundDetailAllocationInsightCopyPresenter.Medium
                        : FundDetailAllocationInsightCopyPresenter.Dispersed;
                parts.Add(FundDetailAllocationInsightCopyPresenter.FormatTop3Concentration(top3, concentration));
            }

            var compare = BuildPeriodCompareSnippet(weighted, previousReport, FundDetailAllocationInsightCopyPresenter.Industry);
            if (!string.IsNullOrWhiteSpace(compare))
                parts.Add(compare);
        }

        return string.Join(" · ", parts);
    }

    public static string BuildAsset(
        FundDetailReportSummary? report,
        FundDetailReportSummary? previousReport = null)
    {
        if (report is null || report.Lines.Count == 0)
            return string.Empty;

        var parts = new List<string>
        {
            FundDetailAllocationInsightCopyPresenter.FormatDiscloseAssetCount(report.Lines.Count),
        };

        var weighted = ParseWeightedLines(report.Lines);
        if (weighted.Count > 0)
        {
            // Buckets match labels by ordinal substring against their keywords, so a line whose
            // label holds keywords from two buckets adds its weight to both.
            var stockWeight = FindAssetWeight(weighted,
                FundDetailAllocationInsightCopyPresenter.Stock,
                FundDetailAllocationInsightCopyPresenter.Equity,
                FundDetailAllocationInsightCopyPresenter.AShare);
            var bondWeight = FindAssetWeight(weighted,
                FundDetailAllocationInsightCopyPresenter.Bond,
                FundDetailAllocationInsightCopyPresenter.FixedIncome,
                FundDetailAllocationInsightCopyPresenter.TreasuryBond,
                FundDetailAllocationInsightCopyPresenter.CorporateBond,
                FundDetailAllocationInsightCopyPresenter.FinancialBond);
            var cashWeight = FindAssetWeight(weighted,
                FundDetailAllocationInsightCopyPresenter.Cash,
                FundDetailAllocationInsightCopyPresenter.Currency,
                FundDetailAllocationInsightCopyPresenter.BankDeposit,
                FundDetailAllocationInsightCopyPresenter.ClearingReserve,
                FundDetailAllocationInsightCopyPresenter.DepositMargin);

            // A bucket with no matching label is left out rather than shown as zero.
            if (stockWeight.HasValue)
                parts.Add(FundDetailAllocationInsightCopyPresenter.FormatStockWeight(stockWeight.Value));
            if (bondWeight.HasValue)
                parts.Add(FundDetailAllocationInsightCopyPresenter.FormatBondWeight(bondWeight.Value));
            if (cashWeight.HasValue)
                parts.Add(FundDetailAllocationInsightCopyPresenter.FormatCashWeight(cashWeight.Value));

            var tilt = DescribeAssetTilt(stockWeight, bondWeight, cashWeight);
            if (!string.IsNullOrWhiteSpace(tilt))
                parts.Add(tilt);

            var compare = BuildPeriodCompareSnippet(weighted, previousReport, FundDetailAllocationInsightCopyPresenter.Asset);
            if (!string.IsNullOrWhiteSpace(compare))
                parts.Add(compare);

            var assetDelta = BuildAssetStockBondDeltaSnippet(weighted, previousReport);
            if (!string.IsNullOrWhiteSpace(assetDelta))
                parts.Add(assetDelta);
        }

        return string.Join(" · ", parts);
    }

    /// <summary>
    /// OrderByDescending is a stable sort, so lines with equal weights keep their input order; this
    /// matters because index 0 is later taken as the top line.
    /// </summary>
    private static IReadOnlyList<(FundDetailLineItem Line, double Weight)> ParseWeightedLines(
        IReadOnlyList<FundDetailLineItem> lines)
    {
        return lines
            .Select(line => (Line: line, Weight: ParseWeightPercent(line)))
            .Where(item => item.Weight > 0)
            .OrderByDescending(item => item.Weight)
            .ToList();
    }

    /// <summary>
    /// Returns null when no label matches, which lets callers tell "not disclosed" from a weight;
    /// otherwise returns the sum of every matching line. A null label is treated as empty and
    /// matches nothing.
    /// </summary>
    private static double? FindAssetWeight(
        IReadOnlyList<(FundDetailLineItem Line, double Weight)> weighted,
        params string[] keywords)
    {
        double sum = 0;
        var found = false;
        foreach (var (line, weight) in weighted)
        {
            var label = line.LabelText ?? string.Empty;
            if (keywords.Any(keyword => label.Contains(keyword, StringComparison.Ordinal)))
            {
                sum += weight;
                found = true;
            }
        }

        return found ? sum : null;
    }

    /// <summary>
    /// The first rule that holds wins: stock &gt;60, bond &gt;60, cash &gt;30, then stock &gt;40
    /// together with bond &gt;20. For example, stock 65 and bond 30 gives EquityHigh, and stock 45
    /// with bond 25 gives StockBondBalanced. A null weight never satisfies a check.
    /// </summary>
    private static string DescribeAssetTilt(double? stockWeight, double? bondWeight, double? cashWeight)
    {
        if (stockWeight is > 60)
            return FundDetailAllocationInsightCopyPresenter.EquityHigh;
        if (bondWeight is > 60)
            return FundDetailAllocationInsightCopyPresenter.FixedIncomeHigh;
        if (cashWeight is > 30)
            return FundDetailAllocationInsightCopyPresenter.CashShareHigh;
        if (stockWeight is > 40 && bondWeight is > 20)
            return FundDetailAllocationInsightCopyPresenter.StockBondBalanced;

        return string.Empty;
    }

    private static string? BuildPeriodCompareSnippet(
        IReadOnlyList<(FundDetailLineItem Line, double Weight)> currentWeighted,
        FundDetailReportSummary? previousReport,
        string categoryLabel)
    {
        // Returns null when there is no previous report, or when either side has no weighted
        // lines.
        if (previousReport is null || previousReport.Lines.Count == 0 || currentWeighted.Count == 0)
            return null;

        var previousWeighted = ParseWeightedLines(previousReport.Lines);
        if (previousWeighted.Count == 0)
            return null;

        var top1Change = FormatTop1Change(currentWeighted[0], previousWeighted[0], categoryLabel);
        // The top-three comparison needs three weighted lines on both sides; otherwise only the
        // top-line change is reported. Example: current 57 against previous 50 gives delta 7 with
        // prefix "+". A negative delta already carries its minus sign, so its prefix is empty.
        if (currentWeighted.Count >= 3 && previousWeighted.Count >= 3)
        {
            var currentTop3 = currentWeighted.Take(3).Sum(item => item.Weight);
            var previousTop3 = previousWeighted.Take(3).Sum(item => item.Weight);
            var delta = currentTop3 - previousTop3;
            var deltaPrefix = delta >= 0 ? "+" : string.Empty;
            return FundDetailAllocationInsightCopyPresenter.FormatCompareWithTop3(
                previousReport.ReportDate,
                top1Change,
                previousTop3,
                currentTop3,
                deltaPrefix,
                delta);
        }

        return FundDetailAllocationInsightCopyPresenter.FormatCompareTop1Only(previousReport.ReportDate, top1Change);
    }

    /// <summary>
    /// Trimmed labels are compared ordinally. For the same top line, a shift under 0.05 (10.02
    /// against 10.00) counts as unchanged; a larger one is reported with its sign. A different name
    /// reports both the old and the new top line.
    /// </summary>
    private static string FormatTop1Change(
        (FundDetailLineItem Line, double Weight) currentTop,
        (FundDetailLineItem Line, double Weight) previousTop,
        string categoryLabel)
    {
        var currentName = currentTop.Line.LabelText.Trim();
        var previousName = previousTop.Line.LabelText.Trim();
        if (string.Equals(currentName, previousName, StringComparison.Ordinal))
        {
            var delta = currentTop.Weight - previousTop.Weight;
            if (Math.Abs(delta) < 0.05)
                return FundDetailAllocationInsightCopyPresenter.FormatTop1Unchanged(categoryLabel, currentName, currentTop.Weight);

            var sign = delta >= 0 ? "+" : string.Empty;
            return FundDetailAllocationInsightCopyPresenter.FormatTop1SameShift(categoryLabel, currentName, previousTop.Weight, currentTop.Weight, sign, delta);
        }

        return FundDetailAllocationInsightCopyPresenter.FormatTop1Changed(categoryLabel, previousName, previousTop.Weight, currentName, currentTop.Weight);
    }

    /// <summary>
    /// The two buckets are recomputed on both sides with the same keywords BuildAsset uses. The
    /// parts are joined with a full-width semicolon, and the result is null when neither bucket
    /// produced a part.
    /// </summary>
    private static string? BuildAssetStockBondDeltaSnippet(
        IReadOnlyList<(FundDetailLineItem Line, double Weight)> currentWeighted,
        FundDetailReportSummary? previousReport)
    {
        if (previousReport is null || previousReport.Lines.Count == 0)
            return null;

        var previousWeighted = ParseWeightedLines(previousReport.Lines);
        var currentStock = FindAssetWeight(currentWeighted,
            FundDetailAllocationInsightCopyPresenter.Stock,
            FundDetailAllocationInsightCopyPresenter.Equity,
            FundDetailAllocationInsightCopyPresenter.AShare);
        var previousStock = FindAssetWeight(previousWeighted,
            FundDetailAllocationInsightCopyPresenter.Stock,
            FundDetailAllocationInsightCopyPresenter.Equity,
            FundDetailAllocationInsightCopyPresenter.AShare);
        var currentBond = FindAssetWeight(currentWeighted,
            FundDetailAllocationInsightCopyPresenter.Bond,
            FundDetailAllocationInsightCopyPresenter.FixedIncome,
            FundDetailAllocationInsightCopyPresenter.TreasuryBond,
            FundDetailAllocationInsightCopyPresenter.CorporateBond,
            FundDetailAllocationInsightCopyPresenter.FinancialBond);
        var previousBond = FindAssetWeight(previousWeighted,
            FundDetailAllocationInsightCopyPresenter.Bond,
            FundDetailAllocationInsightCopyPresenter.FixedIncome,
            FundDetailAllocationInsightCopyPresenter.TreasuryBond,
            FundDetailAllocationInsightCopyPresenter.CorporateBond,
            FundDetailAllocationInsightCopyPresenter.FinancialBond);

        var parts = new List<string>();
        AppendBucketDelta(parts, FundDetailAllocationInsightCopyPresenter.StockPosition, previousStock, currentStock);
        AppendBucketDelta(parts, FundDetailAllocationInsightCopyPresenter.BondPosition, previousBond, currentBond);
        return parts.Count == 0 ? null : string.Join("；", parts);
    }

    private static void AppendBucketDelta(
        List<string> parts,
        string label,
        double? previous,
        double? current)
    {
        // A bucket missing on either side is skipped, as is a change under 0.05. Example: previous
        // 60.0 and current 62.5 give delta 2.5 with sign "+".
        if (previous is null || current is null)
            return;

        var delta = current.Value - previous.Value;
        if (Math.Abs(delta) < 0.05)
            return;

        var sign = delta >= 0 ? "+" : string.Empty;
        parts.Add(FundDetailAllocationInsightCopyPresenter.FormatBucketDelta(label, previous.Value, current.Value, sign, delta));
    }

    /// <summary>
    /// Trims whitespace and all trailing '%' signs, then parses with the invariant culture and
    /// Float style. " 12.5% " gives 12.5, while unparsable text such as "--" or a null value gives
    /// 0, which ParseWeightedLines then drops.
    /// </summary>
    private static double ParseWeightPercent(FundDetailLineItem line)
    {
        var value = line.ValueText?.Trim() ?? string.Empty;
        value = value.TrimEnd('%');
        return double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var parsed)
            ? parsed
            : 0;
    }
}
