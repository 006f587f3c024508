namespace Mivarel.Application.Funds;

/// <summary>
/// 定义专题报告与资产配置结构化查询接口。
/// </summary>
public interface IFundSeasonReportApplicationService
{
    /// <summary>
    /// 查询专题报告。
    /// </summary>
    /// <param name="query">专题报告查询条件。</param>
    /// <returns>专题报告响应。</returns>
    Task<FundSeasonReportPage> GetReportAsync(FundSeasonReportQuery query);

    /// <summary>
    /// 查询基金专题报告。
    /// </summary>
    /// <param name="fundCode">基金代码。</param>
    /// <param name="calYear">自然年份。</param>
    /// <returns>基金专题报告响应。</returns>
    Task<FundRatingHoldingsSnapshot> GetFundReportAsync(string fundCode, int calYear);
}

/// <summary>
/// 表示专题报告查询条件。
/// </summary>
/// <param name="Kind">专题报告类型。</param>
/// <param name="ReportDate">报告期标识。</param>
/// <param name="Limit">查询记录数量上限。</param>
/// <param name="Offset">查询结果偏移量。</param>
/// <param name="Sort">排序字段。</param>
/// <param name="Order">排序方向。</param>
/// <param name="Query">查询关键字。</param>
public sealed record FundSeasonReportQuery(
    FundSeasonReportKind Kind,
    string ReportDate,
    int Limit = 300,
    int Offset = 0,
    string? Sort = null,
    string? Order = null,
    string? Query = null);

/// <summary>
/// 表示基金排名持仓快照。
/// </summary>
/// <param name="FundCode">基金代码。</param>
/// <param name="CalYear">自然年份。</param>
/// <param name="Title">报告标题。</param>
/// <param name="PanelTitle">面板标题。</param>
/// <param name="ReportDate">报告期日期。</param>
/// <param name="Summary">报告摘要。</param>
/// <param name="AvailableHoldingsYears">可用持仓年份集合。</param>
/// <param name="StructuredSections">结构化报告分节集合。</param>
/// <param name="StylePrimaryLabel">主风格标签。</param>
/// <param name="StyleSecondaryLabel">次风格标签。</param>
/// <param name="AvgTop10WeightPct">前十大持仓平均权重百分比。</param>
/// <param name="AvgTop10TurnoverPct">前十大持仓平均换手百分比。</param>
/// <param name="AvgHhi">持仓集中度平均值。</param>
public sealed record FundRatingHoldingsSnapshot(
    string FundCode,
    int CalYear,
    string Title,
    string PanelTitle,
    string ReportDate,
    string Summary,
    IReadOnlyList<int> AvailableHoldingsYears,
    IReadOnlyList<FundRatingStructuredSection> StructuredSections,
    string StylePrimaryLabel,
    string StyleSecondaryLabel,
    double? AvgTop10WeightPct = null,
    double? AvgTop10TurnoverPct = null,
    double? AvgHhi = null);

/// <summary>
/// 表示基金评级结构化报告分节。
/// </summary>
/// <param name="Type">分节类型。</param>
/// <param name="Level">分节层级。</param>
/// <param name="Text">分节文本。</param>
/// <param name="Headers">表格表头集合。</param>
/// <param name="Rows">表格行数据集合。</param>
public sealed record FundRatingStructuredSection(
    string Type,
    int? Level,
    string? Text,
    IReadOnlyList<string>? Headers,
    IReadOnlyList<IReadOnlyList<string>>? Rows);
