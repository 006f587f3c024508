/*
 * Supplies the localized text pieces that the holding insight summary is built from. Each member
 * looks up a UiMessages key with a built-in Chinese fallback. The Format methods fill that
 * template with string.Format under the invariant culture, so numbers use a dot decimal separator
 * and two decimals whatever the user's locale.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>持仓透视短句模板。</summary>
public static class FundDetailHoldingInsightCopyPresenter {
	/// <summary>
	/// Each label property calls UiMessages.Get again on every read instead of storing the result.
	/// </summary>
	public static string NoCompare => UiMessages.Get("FundDetailHoldingInsightNoCompare", "暂无环比");
	/// <summary>
	/// Elevated, Medium and Dispersed are the concentration ratings that the insight presenter
	/// picks by top-three weight: at least 45, at least 30, or below that.
	/// </summary>
	public static string Elevated => UiMessages.Get("FundDetailHoldingInsightElevated", "偏高");
	public static string Medium => UiMessages.Get("FundDetailHoldingInsightMedium", "中等");
	public static string Dispersed => UiMessages.Get("FundDetailHoldingInsightDispersed", "分散");
	public static string Industry => UiMessages.Get("FundDetailHoldingInsightIndustry", "行业");
	public static string Asset => UiMessages.Get("FundDetailHoldingInsightAsset", "资产");

	/// <summary>
	/// The count is rendered as a plain integer with no grouping.
	/// </summary>
	public static string FormatDiscloseHoldingCount(int count)
		=> string.Format(
			System.Globalization.CultureInfo.InvariantCulture,
			UiMessages.Get("FdHoldingInsightFormatDiscloseHoldingCount", "披露 {0} 只重仓股"),
			count);

	/// <summary>
	/// Count and total fill {0} and {1}, and the total is rounded to two decimals, e.g. 37.456
	/// renders as 37.46.
	/// </summary>
	public static string FormatTopNTotalApprox(int count, double total)
		=> string.Format(
			System.Globalization.CultureInfo.InvariantCulture,
			UiMessages.Get("FdHoldingInsightFormatTopNTotalApprox", "前{0}合计约 {1:0.00}%"),
			count,
			total);

	public static string FormatTop3Concentration(double top3, string concentration)
		=> string.Format(
			System.Globalization.CultureInfo.InvariantCulture,
			UiMessages.Get("FdHoldingInsightFormatTop3Concentration", "前三合计约 {0:0.00}%（集中度{1}）"),
			top3,
			concentration);

	/// <summary>
	/// The sign is passed separately because a negative delta already prints its own minus: the
	/// caller sends "+" for non-negative deltas, so 2.5 shows as +2.50 and -1.2 as -1.20.
	/// </summary>
	public static string FormatCompareWithTop3(string reportDate, string top1, double previousTop3, double currentTop3, string sign, double delta)
		=> string.Format(
			System.Globalization.CultureInfo.InvariantCulture,
			UiMessages.Get("FdHoldingInsightFormatCompareWithTop3", "对比上期 {0}：{1}；前三合计 {2:0.00}%→{3:0.00}%（{4}{5:0.00}pct）"),
			reportDate,
			top1,
			previousTop3,
			currentTop3,
			sign,
			delta);

	public static string FormatCompareTop1Only(string reportDate, string top1)
		=> string.Format(
			System.Globalization.CultureInfo.InvariantCulture,
			UiMessages.Get("FdHoldingInsightFormatCompareTop1Only", "对比上期 {0}：{1}"),
			reportDate,
			top1);

	public static string FormatTop1Unchanged(string label, double weight)
		=> string.Format(
			System.Globalization.CultureInfo.InvariantCulture,
			UiMessages.Get("FdHoldingInsightFormatTop1Unchanged", "第一大重仓仍为 {0}（{1:0.00}%）"),
			label,
			weight);

	/// <summary>
	/// Arguments fill placeholders {0} through {4} in order: label, previous weight, current
	/// weight, sign and delta. A localized message that refers to an index beyond those throws
	/// FormatException.
	/// </summary>
	public static string FormatTop1SameShift(string label, double previousWeight, double currentWeight, string sign, double delta)
		=> string.Format(
			System.Globalization.CultureInfo.InvariantCulture,
			UiMessages.Get(
				"FdHoldingInsightFormatTop1SameShift",
				"\u7b2c\u4e00\u5927\u91cd\u4ed3\u4ecd\u4e3a {0}\uff1a{1:0.00}%\u2192{2:0.00}%\uff08{3}{4:0.00}pct\uff09"),
			label,
			previousWeight,
			currentWeight,
			sign,
			delta);

	/// <summary>
	/// Previous label and weight come before the current ones, matching the before-to-after order
	/// of the template.
	/// </summary>
	public static string FormatTop1Changed(string previousLabel, double previousWeight, string currentLabel, double currentWeight)
		=> string.Format(
			System.Globalization.CultureInfo.InvariantCulture,
			UiMessages.Get(
				"FdHoldingInsightFormatTop1Changed",
				"\u7b2c\u4e00\u5927\u91cd\u4ed3\u53d8\u52a8\uff1a{0} {1:0.00}%\u2192{2} {3:0.00}%"),
			previousLabel,
			previousWeight,
			currentLabel,
			currentWeight);

	/// <summary>
	/// The title prefixes the already joined item text.
	/// </summary>
	public static string FormatSectionPerspective(string title, string joined)
		=> string.Format(System.Globalization.CultureInfo.InvariantCulture, UiMessages.Get("FdHoldingInsightFormatSectionPerspective", "{0}透视 {1}"), title, joined);
}
