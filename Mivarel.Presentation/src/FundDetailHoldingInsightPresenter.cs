/*
 * Builds a one-line holding insight by joining segments with " · ": the disclosed holding count,
 * the sum of positive weights, a top-three concentration rating, a comparison with the previous
 * holding report, then the first industry line and the first asset line. Weights come from
 * ValueText through ParseWeightPercent, which returns 0 for unparsable text, so such lines drop
 * out of every sum. Top-three figures take the first three positive weights in report order,
 * without sorting.
 */
using Mivarel.Application.Funds;

namespace Mivarel.Presentation;

/// <summary>
/// 根据重仓股、行业与资产配置报告明细行生成「透视」摘要；无重仓数据时返回空串。
/// </summary>
public static class FundDetailHoldingInsightPresenter {
	public static string Build(
		FundDetailReportSummary? holdingReport,
		FundDetailReportSummary? industryReport = null,
		FundDetailReportSummary? assetReport = null,
		FundDetailReportSummary? previousHoldingReport = null) {
		if (holdingReport is null || holdingReport.Lines.Count == 0) {
			return string.Empty;
		}

		// The count covers every line, including lines whose weight does not parse.
		var segments = new List<string> {
			FundDetailHoldingInsightCopyPresenter.FormatDiscloseHoldingCount(
				holdingReport.Lines.Count)
		};

		var weights = holdingReport.Lines
			.Select(ParseWeightPercent)
			.Where(value => value > 0)
			.ToList();
		if (weights.Count > 0) {
			var total = weights.Sum();
			segments.Add(FundDetailHoldingInsightCopyPresenter.FormatTopNTotalApprox(weights.Count, total));
			if (weights.Count >= 3) {
				var top3 = weights.Take(3).Sum();
				// For example, weights 20, 15 and 12 give 47, rated Elevated; weights 15, 10 and 6
				// give 31, rated Medium.
				var concentration = top3 >= 45
					? FundDetailHoldingInsightCopyPresenter.Elevated
					: top3 >= 30
						? FundDetailHoldingInsightCopyPresenter.Medium
						: FundDetailHoldingInsightCopyPresenter.Dispersed;
				segments.Add(FundDetailHoldingInsightCopyPresenter.FormatTop3Concentration(top3, concentration));
			}
		}

		var periodSnippet = BuildPeriodCompareSnippet(holdingReport, previousHoldingReport);
		if (!string.IsNullOrWhiteSpace(periodSnippet)) {
			segments.Add(periodSnippet);
		}

		var industrySnippet = BuildSectionSnippet(
			FundDetailHoldingInsightCopyPresenter.Industry,
			industryReport,
			maxItems: 1);
		if (!string.IsNullOrWhiteSpace(industrySnippet)) {
			segments.Add(industrySnippet);
		}

		var assetSnippet = BuildSectionSnippet(
			FundDetailHoldingInsightCopyPresenter.Asset,
			assetReport,
			maxItems: 1);
		if (!string.IsNullOrWhiteSpace(assetSnippet)) {
			segments.Add(assetSnippet);
		}

		return string.Join(" · ", segments);
	}

	static string? BuildPeriodCompareSnippet(FundDetailReportSummary current, FundDetailReportSummary? previous) {
		// Without previous lines there is no comparison, and Build skips the null segment.
		if (previous is null || previous.Lines.Count == 0) {
			return null;
		}
		var topDiff = FormatTop1HoldingChange(current, previous);

		var currentWeights = current.Lines.Select(ParseWeightPercent).Where(value => value > 0).ToList();
		var previousWeights = previous.Lines.Select(ParseWeightPercent).Where(value => value > 0).ToList();
		// Both periods need at least three positive weights for the top-three delta; otherwise
		// only the top-holding change is shown. For example, 30.1 now against 28.0 before gives a
		// delta of 2.1 with sign "+".
		if (currentWeights.Count >= 3 && previousWeights.Count >= 3) {
			var currentTop3 = currentWeights.Take(3).Sum();
			var previousTop3 = previousWeights.Take(3).Sum();
			var delta = currentTop3 - previousTop3;
			var sign = delta >= 0 ? "+" : string.Empty;
			return FundDetailHoldingInsightCopyPresenter.FormatCompareWithTop3(
				previous.ReportDate,
				topDiff,
				previousTop3,
				currentTop3,
				sign,
				delta);
		}

		return FundDetailHoldingInsightCopyPresenter.FormatCompareTop1Only(
			previous.ReportDate,
			topDiff);
	}

	static string FormatTop1HoldingChange(FundDetailReportSummary current, FundDetailReportSummary previous) {
		var currentLine = current.Lines.FirstOrDefault();
		var previousLine = previous.Lines.FirstOrDefault();
		if (currentLine is null || previousLine is null) {
			return FundDetailHoldingInsightCopyPresenter.NoCompare;
		}

		// The identity key prefers the trimmed code and falls back to the label, and the keys are
		// compared case-insensitively. A renamed stock with an unchanged code still counts as the
		// same holding.
		var currentKey = !string.IsNullOrWhiteSpace(currentLine.CodeText)
			? currentLine.CodeText.Trim()
			: currentLine.LabelText.Trim();
		var previousKey = !string.IsNullOrWhiteSpace(previousLine.CodeText)
			? previousLine.CodeText.Trim()
			: previousLine.LabelText.Trim();
		var currentWeight = ParseWeightPercent(currentLine);
		var previousWeight = ParseWeightPercent(previousLine);
		if (string.Equals(currentKey, previousKey, StringComparison.OrdinalIgnoreCase)) {
			// Moves under 0.05 points count as unchanged, e.g. 8.02 against 8.05.
			if (Math.Abs(currentWeight - previousWeight) < 0.05) {
				return FundDetailHoldingInsightCopyPresenter.FormatTop1Unchanged(
					currentLine.LabelText.Trim(),
					currentWeight);
			}

			var delta = currentWeight - previousWeight;
			var sign = delta >= 0 ? "+" : string.Empty;
			return FundDetailHoldingInsightCopyPresenter.FormatTop1SameShift(
				currentLine.LabelText.Trim(),
				previousWeight,
				currentWeight,
				sign,
				delta);
		}

		return FundDetailHoldingInsightCopyPresenter.FormatTop1Changed(
			previousLine.LabelText.Trim(),
			previousWeight,
			currentLine.LabelText.Trim(),
			currentWeight);
	}

	/// <summary>
	/// Joins "label value" for the first maxItems lines with "、"; a blank join yields null, so
	/// Build leaves the section out.
	/// </summary>
	static string? BuildSectionSnippet(string title, FundDetailReportSummary? report, int maxItems) {
		if (report?.Lines is not { Count: > 0 } lines) {
			return null;
		}

		var joined = string.Join(
			"、",
			report.Lines.Take(maxItems).Select(line => $"{line.LabelText} {line.ValueText}"));
		return string.IsNullOrWhiteSpace(joined)
			? null
			: FundDetailHoldingInsightCopyPresenter.FormatSectionPerspective(title, joined);
	}

	static double ParseWeightPercent(FundDetailLineItem line) {
		// Trims whitespace and any trailing percent signs, so " 9.87% " parses as 9.87. Empty or
		// non-numeric text gives 0, which the callers' greater-than-zero filters drop together
		// with negative weights.
		var raw = (line.ValueText?.Trim() ?? string.Empty).TrimEnd('%');
		return double.TryParse(raw, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var value)
			? value
			: 0d;
	}
}
