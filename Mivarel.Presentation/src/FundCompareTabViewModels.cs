using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>Compare 矩阵行。</summary>
public sealed record FundCompareMatrixRowVm(
    string Label,
    IReadOnlyList<FundCompareMatrixCellVm> Cells);

/// <summary>KPI 卡。</summary>
public sealed record FundCompareKpiCardVm(
    string FundCode,
    string FundName,
    string FundType,
    string Y1PctText,
    FundCompareValueTone Y1Tone,
    string SiteStarText,
    string ManagerStarText,
    string StockPctText,
    bool IsY1Best);

/// <summary>Compare 分组 Overview。</summary>
public sealed record FundCompareOverviewVm(
    IReadOnlyList<FundCompareKpiCardVm> KpiCards,
    IReadOnlyList<string> ColumnHeaders,
    IReadOnlyList<FundCompareMatrixRowVm> MatrixRows);

/// <summary>Manager 链接单元。</summary>
public sealed record FundCompareManagerLinkVm(
    string Name,
    string StarText,
    string StartDate,
    int? MgrUid,
    string ProfileHref);

/// <summary>Rating / Risk 行。</summary>
public sealed record FundCompareRatingRowVm(
    string FundCode,
    string FundName,
    string SiteStarText,
    string CagrText,
    FundCompareValueTone CagrTone,
    string MaxDrawdownText,
    string SharpeText,
    IReadOnlyList<FundCompareManagerLinkVm> Managers);
