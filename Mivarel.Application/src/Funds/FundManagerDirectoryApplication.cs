/*
 * Immutable records that describe fund manager index rows and manager change rows. Each row type
 * is wrapped by a page record that carries the total, page index, page size and page count
 * alongside its rows.
 */
namespace Mivarel.Application.Funds;

/// <summary>基金经理指数列表行。</summary>
public sealed record FundManagerIndexRow(
    int MgrUid,
    string ManagerName,
    string CompanyHint,
    int? CompanyUid,
    int? DisplayStar,
    int ActiveFundCount,
    int TenureCount,
    string FirstTenureDate,
    string Education,
    string Universe);

/// <summary>基金经理变动行。</summary>
public sealed record FundManagerChangeRow(
    string FundCode,
    string FundName,
    string ManagerName,
    string ChangeDate,
    int? MgrUid);

/// <summary>
/// One page of manager index rows, tagged with the rating date and universe it belongs to.
/// </summary>
public sealed record FundManagerIndexListPage(
    string RatingDate,
    string Universe,
    IReadOnlyList<FundManagerIndexRow> Rows,
    int Total,
    int PageIndex,
    int PageSize,
    int TotalPages);

/// <summary>
/// One page of manager change rows. Unlike the index page, it carries no rating date or universe.
/// </summary>
public sealed record FundManagerChangeListPage(
    IReadOnlyList<FundManagerChangeRow> Rows,
    int Total,
    int PageIndex,
    int PageSize,
    int TotalPages);
