namespace Mivarel.Application.Funds;

/// <summary>
/// 基金公告列表分页结果。
/// </summary>
/// <param name="Rows">当前页数据。</param>
/// <param name="Total">符合过滤条件的总行数。</param>
/// <param name="PageIndex">当前页码。</param>
/// <param name="PageSize">每页条数。</param>
/// <param name="TotalPages">总页数。</param>
public sealed record FundAnnouncementListPage(
    IReadOnlyList<FundAnnouncementListRow> Rows,
    int Total,
    int PageIndex,
    int PageSize,
    int TotalPages);
