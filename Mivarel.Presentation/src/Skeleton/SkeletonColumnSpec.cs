namespace Mivarel.Presentation.Skeleton;

/// <summary>
/// 骨架屏列布局规约（精华vol：骨架屏）。
/// 与真实表（例如 AccountsPage.axaml）列宽同构：固定列 + 弹性列的 IsStar 比例 + 内部填充比例。
/// 纯数据，Avalonia XAML 端在构造 Grid 时按这套规约创建对应列。
/// </summary>
/// <param name="Width">固定列像素宽；<see cref="IsStar"/> 为真时被忽略。</param>
/// <param name="IsStar">是否走 IsStar 比例列（如代码/名称列）。</param>
/// <param name="FillRatio">
/// 骨架条在该列内部的填充比例（0-1）。
/// 名称/全称等长字段用 ~0.6，代码/状态等短字段用 ~0.45；金额/净值/昨估值偏右可调高。
/// </param>
public sealed record SkeletonColumnSpec(
    double Width,
    bool IsStar,
    double FillRatio);
