/*
 * Holds fixed user-facing texts for the fund trend chart as constants, plus four formatters. The
 * texts cover panning, range selection and clearing, baseline setting and range statistics.
 */
namespace Mivarel.Presentation;

public static class FundDetailTrendInteractionCopyPresenter
{
    public const string PannedByTimeAxis = "净值走势图：已按时间轴平移视图。";
    public const string RangeCancelled = "净值走势图：已取消时间区间。";
    public const string RangeCleared = "净值走势图：已清除时间区间。";
    public const string NeedDragRange = "净值走势图：请先左键拖动选择时间区间。";
    public const string ContextMenuHint = "净值走势图：可右键执行区间统计、基金叠加和数据导出。";
    public const string NoStatRange = "净值走势图：当前无可统计区间";
    public const string NeedRangeBeforeStats = "净值走势图：请先左键选择时间区间，再执行区间统计。";
    public const string StatsSetupCancelled = "净值走势图：已取消区间统计设置";
    public const string StatsUpdated = "净值走势图：区间统计已更新";
    public const string StatsCancelled = "净值走势图：已取消区间统计";

    /// <summary>
    /// Each formatter only splices the caller's label into its template. A null label leaves an
    /// empty gap, since interpolation renders null as an empty string.
    /// </summary>
    public static string FormatRangeSelected(string rangeLabel)
        => $"净值走势图：已选择区间 {rangeLabel}，底部已显示区间统计。";

    public static string FormatBaselineSet(string pointLabel)
        => $"净值走势图：已设置基准位 {pointLabel}";

    public static string FormatPendingStartNeedEnd(string startLabel)
        => $"净值走势图：请先左键选择时间区间。已选起点 {startLabel}，请继续左键选择终点。";

    public static string FormatPendingStartContinueForStats(string startLabel)
        => $"净值走势图：已选起点 {startLabel}，请继续左键选择终点，再执行区间统计。";
}
