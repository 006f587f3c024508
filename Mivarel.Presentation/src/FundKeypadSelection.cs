namespace Mivarel.Presentation;

/// <summary>
/// 键入盒候选项被采纳后的统一结果：基金 / 指数 / 上市（场内）/ 榜单。
/// 宿主据 <see cref="Kind"/> 自行点亮对应侧栏/打开对应视图。
/// </summary>
public sealed record FundKeypadSelection(
    FundKeypadKind Kind,
    string Id,
    string DisplayName,
    string? Query = null);
