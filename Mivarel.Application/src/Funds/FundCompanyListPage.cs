namespace Mivarel.Application.Funds;

/// <summary>
/// Paginated slice of the 基金公司 list view. Adds pagination
/// metadata (<see cref="Total"/>, <see cref="PageIndex"/>, <see cref="PageSize"/>,
/// <see cref="TotalPages"/>) on top of the
/// <see cref="FundCompanyListSnapshot"/> fields.
/// </summary>
public sealed record FundCompanyListPage(
    FundCompanyListSegment Segment,
    FundCompanyNavStatus NavStatus,
    string Label,
    bool ShowInactiveTab,
    int InactiveTotal,
    IReadOnlyList<FundCompanyRow> Rows,
    int Total,
    int PageIndex,
    int PageSize,
    int TotalPages,
    string? AumAsOfLabel);
