/*
 * Decides, by exact container name, whether an inner scroll container should hand its vertical
 * scrolling to the outer page scroller. It holds only the name list and the policy constants; the
 * interface layer does the wiring.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 报告分页：纵向滚动是否允许落到内层 <c>ScrollViewer</c>。
/// <para>
/// **业务需求**：报告主视图存在外层纵向页序滚动与内层表格滚动两层。内层模块（阶段收益、成交活动、
/// 业绩估值固定区/正文/表头的滚动容器）获得纵向滚动时，应转交外层 <c>ReportPagesScrollViewer</c>，
/// 避免纵向翻页被内层吞掉。本类仅负责名单与策略常量，接线由界面层实现。
/// </para>
/// </summary>
public static class AccountReportPageVerticalScrollPresenter
{
    /// <summary>模板内「纵向页序」外层 <c>ScrollViewer.Name</c>。</summary>
    public const string PageVerticalHostName = "ReportPagesScrollViewer";

    /// <summary>是否允许两层纵向滚动；当前固定为 false。</summary>
    public static bool AllowNestedPageVerticalScroll => false;

    /// <summary>
    /// 给定内层滚动容器名称，判断其纵向滚动是否应转交外层。
    /// </summary>
    public static bool ShouldDisableInnerVerticalScroll(string? scrollViewerName)
    {
        // An unnamed container cannot be on the list, so it keeps its own vertical scrolling.
        if (string.IsNullOrWhiteSpace(scrollViewerName))
        {
            return false;
        }

        // This is an exact, case-sensitive match against five names. Any other name, including the
        // outer host name, returns false.
        return scrollViewerName is
            "PeriodScrollHost" or
            "ActivityScrollHost" or
            "FundIntervalFixedScrollViewer" or
            "FundIntervalBodyScrollViewer" or
            "FundIntervalHeaderScrollViewer";
    }
}
