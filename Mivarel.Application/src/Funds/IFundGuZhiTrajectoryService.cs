namespace Mivarel.Application.Funds;

/// <summary>单只基金盘中估值轨迹点（纯数据）。</summary>
public sealed record FundGuZhiTrendPoint(
    DateTime Time,
    double EstimatedNav,
    double? EstimatedChangePct);

/// <summary>卡片展示字段。</summary>
public sealed record FundGuZhiDisplayMeta(
    string DisplayStatus = "",
    string DisplayHint = "",
    string DisplaySubhint = "",
    string NavDeclareDate = "",
    string LatestGzDate = "",
    string ReferenceCurveDate = "",
    bool IsPeriodicOpen = false,
    bool ListEligible = false,
    string ListBadge = "");

/// <summary>单只基金的估值折线序列。</summary>
public sealed record FundGuZhiTrendSeries(
    string FundCode,
    IReadOnlyList<FundGuZhiTrendPoint> Points,
    string Theme = "",
    string GzTimeline = "",
    FundGuZhiDisplayMeta? DisplayMeta = null);
