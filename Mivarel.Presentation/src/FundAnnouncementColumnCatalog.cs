/*
 * Fixed column widths and binding names for the announcement list, plus the width left for the
 * title column once the fixed columns are placed.
 */
namespace Mivarel.Presentation;

public static class FundAnnouncementColumnCatalog
{
    public const double DateWidth = 96;
    public const double FundCodeWidth = 72;
    public const double ContentTypeWidth = 88;
    public const double TitleMinWidth = 200;

    /// <summary>数据行各列绑定的属性名。</summary>
    public const string BindPublishDate = "PublishDate";
    /// <summary>
    /// These names match the property names of RowView in FundAnnouncementListPresenter.
    /// </summary>
    public const string BindFundCode = "FundCode";
    public const string BindContentType = "ContentType";
    public const string BindTitle = "Title";

    /// <summary>
    /// 标题列「剩余空间」列宽：容器宽度减去序号 / 日期 / 基金代码 / 内容类型固定列，
    /// 不足 <see cref="TitleMinWidth"/> 时取下限。
    /// </summary>
    /// <param name="hostWidth">列表容器的实际宽度；0 或负数时回落到下限。</param>
    /// <param name="seqColumnWidth">序号列当前列宽。</param>
    public static double ResolveTitleFlexWidth(double hostWidth, double seqColumnWidth)
    {
        if (hostWidth <= 0) return TitleMinWidth;
        // Example: a host of 600 with a 40-wide sequence column leaves 600 - (40+96+72+88) = 304.
        // A host of 400 leaves 104, which is raised to 200, so the columns then exceed the host
        // width.
        var fixedTotal = seqColumnWidth + DateWidth + FundCodeWidth + ContentTypeWidth;
        var leftover = hostWidth - fixedTotal;
        return leftover < TitleMinWidth ? TitleMinWidth : leftover;
    }
}
