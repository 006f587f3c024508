/*
 * Pure width arithmetic for read-only report grids. Each helper is a single Math.Max or Math.Min,
 * so callers compose the steps themselves: a floor, growth to measured or candidate content, a
 * cap, padding with a final floor, and an ellipsis check for the name column.
 */
namespace Mivarel.Presentation;

/// <summary>发布报告各只读网格列宽的下限、封顶与名称列省略判定公式。</summary>
public static class AccountReportTableColumnWidthPresenter
{
    /// <summary>
    /// This is the floor for SeedFloor and FinalizeWithPad unless a caller passes its own minWidth.
    /// For example, width 30 with pad 8 finalizes to 48, not 38.
    /// </summary>
    public const double DefaultMinWidth = 48;

    /// <summary>
    /// With slack 0.5 and a name cap of 200, any width of 199.5 or more counts as capped and
    /// switches to ellipsis.
    /// </summary>
    public const double NameEllipsisSlack = 0.5;

    /// <summary>非名称列：种子列宽大致等于表头最小宽度。</summary>
    public static double SeedFloor(double columnWidth, double minWidth = DefaultMinWidth)
        => Math.Max(minWidth, columnWidth);

    /// <summary>非名称列：种子列宽与前几行实测列宽取大。</summary>
    public static double SeedWithMeasured(double columnWidth, double measured) => Math.Max(columnWidth, measured);

    /// <summary>候选行内容列宽纳入后续比较的最大宽度。</summary>
    public static double Expand(double width, double candidate) => Math.Max(width, candidate);

    /// <summary>单列宽度上限（超长代码/数值列防撑宽）。</summary>
    public static double Cap(double width, double maxWidth) => Math.Min(width, maxWidth);

    /// <summary>加左右内边距后再抬下限。</summary>
    public static double FinalizeWithPad(double width, double padX, double minWidth = DefaultMinWidth)
        => Math.Max(minWidth, width + padX);

    /// <summary>名称列宽达到封顶（容差内）时改用省略显示。</summary>
    public static bool ShouldUseNameEllipsis(double width, double maxNameWidth, double slack = 0.5)
        => width >= maxNameWidth - slack;
}
