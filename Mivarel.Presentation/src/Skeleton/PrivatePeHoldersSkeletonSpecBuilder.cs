namespace Mivarel.Presentation.Skeleton;

/// <summary>
/// 私募持仓表格的骨架入参构造器：按标的展示时为 5 列，按产品展示时为 4 列。
/// 骨架没有表头行（表头高度为 0），行高固定为 <see cref="DefaultRowHeight"/>，
/// 首列为 star 列，宽度取 <see cref="TitleStarBudget"/>。
/// </summary>
public static class PrivatePeHoldersSkeletonSpecBuilder
{
    /// <summary>默认骨架行数。</summary>
    public const int DefaultRowCount = 4;

    /// <summary>骨架行高。</summary>
    public const double DefaultRowHeight = 56d;

    /// <summary>
    /// 首列（star 列）的宽度预算。
    /// </summary>
    public const double TitleStarBudget = 180d;

    /// <summary>
    /// 第四列的近似宽度。
    /// </summary>
    public const double ChipsApproxWidth = 120d;

    /// <summary>
    /// 生成骨架规格；rowCount 小于 1 时按 1 处理，内容总宽为各列宽之和。
    /// </summary>
    public static SkeletonGridSpec Build(bool byProduct, int rowCount = DefaultRowCount)
    {
        // Widths here are fixed, so the total is 180+72+100+120+36 = 508 for the stock layout and
        // 472 for the product layout.
        if (rowCount < 1) rowCount = 1;
        var cols = byProduct ? BuildProductColumns() : BuildStockColumns();
        double contentWidth = 0d;
        for (int i = 0; i < cols.Count; i++) contentWidth += cols[i].Width;
        // The header height of 0 means this skeleton draws no header row, only content rows.
        return new SkeletonGridSpec(cols, rowCount, 0d, DefaultRowHeight, contentWidth);
    }

    /// <summary>
    /// 按标的展示的 5 列：[star 列(<see cref="TitleStarBudget"/>), 72, 100, <see cref="ChipsApproxWidth"/>, 36]。
    /// </summary>
    public static IReadOnlyList<SkeletonColumnSpec> BuildStockColumns()
        =>
        [
            new SkeletonColumnSpec(Width: TitleStarBudget, IsStar: true, FillRatio: 1d),
            new SkeletonColumnSpec(Width: 72,  IsStar: false, FillRatio: RatioPattern[1]),
            new SkeletonColumnSpec(Width: 100, IsStar: false, FillRatio: RatioPattern[2]),
            new SkeletonColumnSpec(Width: ChipsApproxWidth, IsStar: false, FillRatio: RatioPattern[3]),
            new SkeletonColumnSpec(Width: 36,  IsStar: false, FillRatio: RatioPattern[4]),
        ];

    /// <summary>
    /// 按产品展示的 4 列：[star 列(<see cref="TitleStarBudget"/>), 72, 100, <see cref="ChipsApproxWidth"/>]。
    /// </summary>
    public static IReadOnlyList<SkeletonColumnSpec> BuildProductColumns()
        =>
        [
            new SkeletonColumnSpec(Width: TitleStarBudget, IsStar: true, FillRatio: 1d),
            new SkeletonColumnSpec(Width: 72,  IsStar: false, FillRatio: RatioPattern[1]),
            new SkeletonColumnSpec(Width: 100, IsStar: false, FillRatio: RatioPattern[2]),
            new SkeletonColumnSpec(Width: ChipsApproxWidth, IsStar: false, FillRatio: RatioPattern[3]),
        ];

    /// <summary>
    /// 非 star 列按列序号取用的骨架条宽比例。
    /// </summary>
    private static readonly double[] RatioPattern = new[]
    {
        0.62,
        0.48,
        0.72,
        0.55,
        0.66,
    };
}
