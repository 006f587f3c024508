/*
 * Builds a skeleton grid spec from account column definitions. Each column becomes either a star
 * column sized to starBudget or a fixed column with a cycled bar ratio. All widths are summed into
 * ContentWidth, which is returned together with the clamped row count and the row heights.
 */
namespace Mivarel.Presentation.Skeleton;

/// <summary>
/// 账户表格的骨架入参构造器：由列定义生成骨架列规格。
///
/// <para>标题或表头命中 <see cref="StarTitles"/> 的列为 star 列，每个 star 列的宽度都取 starBudget；
/// 其余列取定义宽度（未设置时为 80），并按列序号循环取 <see cref="RatioPattern"/> 中的比例。</para>
/// </summary>
public static class AccountGridSkeletonSpecBuilder
{
    /// <summary>默认骨架行数。</summary>
    public const int DefaultRowCount = 3;

    /// <summary>默认表头行高。</summary>
    public const double DefaultHeaderHeight = 36d;

    /// <summary>默认内容行高。</summary>
    public const double DefaultRowHeight = 22d;

    /// <summary>
    /// star 列的默认宽度预算。
    /// </summary>
    private const double DefaultStarBudget = 160d;

    /// <summary>
    /// 标题或表头为这些文字的列视为 star 列。
    /// </summary>
    private static readonly HashSet<string> StarTitles = new(StringComparer.Ordinal) { "名称", "备注" };

    /// <summary>
    /// 非 star 列按列序号循环取用的骨架条宽比例。
    /// </summary>
    private static readonly double[] RatioPattern = new[]
    {
        0.62,
        0.48,
        0.72,
        0.55,
        0.66,
        0.52,
        0.78,
        0.58,
    };

    public static SkeletonGridSpec Build(
        IReadOnlyList<AccountGridColumnDef> columns,
        int rowCount = DefaultRowCount,
        double headerHeight = DefaultHeaderHeight,
        double rowHeight = DefaultRowHeight,
        double starBudget = DefaultStarBudget)
    {
        ArgumentNullException.ThrowIfNull(columns);
        // The row count is raised to at least 1, with no upper bound; the heights are passed
        // through unchecked.
        if (rowCount < 1) rowCount = 1;

        var cols = new List<SkeletonColumnSpec>(columns.Count);
        double contentWidth = 0d;

        for (int i = 0; i < columns.Count; i++)
        {
            var def = columns[i];

            // 标题或表头命中 StarTitles 的列作为 star 列，宽度取 starBudget。
            bool isStar = StarTitles.Contains(def.Title) || StarTitles.Contains(def.HeaderText);
            if (isStar)
            {
                cols.Add(new SkeletonColumnSpec(Width: starBudget, IsStar: true, FillRatio: 1d));
                // A star column adds its budget to the total, so ContentWidth is an estimate for
                // star columns.
                contentWidth += starBudget;
            }
            else
            {
                // A width of zero or less falls back to 80. For example, [名称, Width 0, Width 120]
                // gives 160 + 80 + 120 = 360.
                double w = def.Width > 0 ? def.Width : 80d;
                // The ratio follows the column index, and star columns still use up an index.
                // Indexes 1 and 2 take 0.48 and 0.72, and index 8 wraps back to 0.62.
                cols.Add(new SkeletonColumnSpec(Width: w, IsStar: false, FillRatio: RatioPattern[i % RatioPattern.Length]));
                contentWidth += w;
            }
        }

        return new SkeletonGridSpec(cols, rowCount, headerHeight, rowHeight, contentWidth);
    }
}
