namespace Mivarel.Presentation.Skeleton;

/// <summary>
/// 骨架表格入参：列规格、行数、表头行高、内容行高与内容总宽。
/// </summary>
public sealed record SkeletonGridSpec(
    IReadOnlyList<SkeletonColumnSpec> Columns,
    int RowCount,
    double HeaderHeight,
    double RowHeight,
    double ContentWidth);
