/*
 * Supplies the smart-pick panel's status lines, sort-header labels and empty-result hints. Each
 * one is looked up in UiMessages by key, with built-in Chinese text passed as the second argument.
 * Two methods fill a looked-up template with a single argument using invariant culture.
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 九、选基测试页排序与提示文案；消息优先走 UiMessages 字典。
/// </summary>
public static class FundSmartPickPanelCopyPresenter
{
	/// <summary>
	/// Each property calls UiMessages.Get again on every read; this class caches nothing.
	/// </summary>
	public static string RatingLoadFailed =>
		UiMessages.Get("SmartPickPanelRatingLoadFailed", "评级数据加载失败，请稍后重试");

	public static string IntervalHintReady =>
		UiMessages.Get("SmartPickPanelIntervalHintReady", "复权区间涨幅分档或手工百分点（本地 hist AdjNav）");

	public static string IntervalHintNeedRange =>
		UiMessages.Get("SmartPickPanelIntervalHintNeedRange", "需先选定时间区间（复权涨幅）");

	public static string FilterDirtyHint =>
		UiMessages.Get("SmartPickPanelFilterDirtyHint", "条件已变更，点筛选更新");

	public static string LoadingRating =>
		UiMessages.Get("SmartPickPanelLoadingRating", "正在加载评级数据…");

	public static string ComputingInterval =>
		UiMessages.Get("SmartPickPanelComputingInterval", "正在计算复权区间涨幅…");

	public static string Filtering =>
		UiMessages.Get("SmartPickPanelFiltering", "正在筛选…");

	/// <summary>
	/// There are two empty-state texts. This one points the user at the return bucket, while
	/// EmptyDefault mentions only tags and ratings; the caller chooses between them.
	/// </summary>
	public static string EmptyWithReturnBucket =>
		UiMessages.Get("SmartPickPanelEmptyWithReturnBucket", "无匹配基金，请放宽回报分档或标签/评级");

	public static string EmptyDefault =>
		UiMessages.Get("SmartPickPanelEmptyDefault", "无匹配基金，请放宽标签或降低评级条件");

	public static string ResetAll =>
		UiMessages.Get("SmartPickPanelResetAll", "重置全部");

	public static string SortStar =>
		UiMessages.Get("SmartPickPanelSortStar", "基金评级");

	/// <summary>
	/// Sort labels come as a plain name plus variants marked ▼ for descending and ▲ for ascending.
	/// The star rating has only a descending variant.
	/// </summary>
	public static string SortStarDesc =>
		UiMessages.Get("SmartPickPanelSortStarDesc", "基金评级 ▼");

	public static string SortCagr =>
		UiMessages.Get("SmartPickPanelSortCagr", "年化");

	public static string SortCagrDesc =>
		UiMessages.Get("SmartPickPanelSortCagrDesc", "年化 ▼");

	public static string SortCagrAsc =>
		UiMessages.Get("SmartPickPanelSortCagrAsc", "年化 ▲");

	public static string SortMaxDrawdown =>
		UiMessages.Get("SmartPickPanelSortMaxDrawdown", "最大回撤");

	public static string SortMaxDrawdownAsc =>
		UiMessages.Get("SmartPickPanelSortMaxDrawdownAsc", "最大回撤 ▲");

	public static string SortMaxDrawdownDesc =>
		UiMessages.Get("SmartPickPanelSortMaxDrawdownDesc", "最大回撤 ▼");

	public static string SortInterval =>
		UiMessages.Get("SmartPickPanelSortInterval", "区间涨幅");

	public static string SortIntervalDesc =>
		UiMessages.Get("SmartPickPanelSortIntervalDesc", "区间涨幅 ▼");

	public static string SortIntervalAsc =>
		UiMessages.Get("SmartPickPanelSortIntervalAsc", "区间涨幅 ▲");

	/// <summary>
	/// Only one argument is supplied, so a template that references {1} or higher would make
	/// string.Format throw FormatException.
	/// </summary>
	public static string FormatAdjReturnFailed(string typeName) =>
		string.Format(
			CultureInfo.InvariantCulture,
			UiMessages.Get("SmartPickPanelFormatAdjReturnFailed", "复权涨幅计算失败：{0}"),
			typeName);

	/// <summary>
	/// The count takes the place of {0}. For example, 3 gives the fallback text with 3 in the
	/// middle, formatted the same way under any user culture.
	/// </summary>
	public static string FormatMissingAdjReturn(int count) =>
		string.Format(
			CultureInfo.InvariantCulture,
			UiMessages.Get("SmartPickPanelFormatMissingAdjReturn", "缺复权涨幅 {0} 只"),
			count);
}
