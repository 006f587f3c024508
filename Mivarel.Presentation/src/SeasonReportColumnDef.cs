namespace Mivarel.Presentation;

/// <summary>
/// 季报表列定义（展示层；供对比页与壳层桥接）。
/// </summary>
public sealed record SeasonReportColumnDef(
    string Id,
    string HeaderText,
    double Width,
    bool IsNumeric = false,
    bool IsSortable = false);
