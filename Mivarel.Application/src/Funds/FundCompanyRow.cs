namespace Mivarel.Application.Funds;

/// <summary>
/// One row of the 基金公司「公募基金管理公司规模排名」 list.
/// </summary>
/// <remarks>
/// <para>The primary key is <see cref="Uid"/>. <see cref="OrgName"/> is the
/// official company name; <see cref="AumYi"/> and <see cref="AumTier"/> hold
/// the formatted 管理规模 figure and plaque text.</para>
/// </remarks>
public sealed record FundCompanyRow(
    int Uid,
    string ShortName,
    string OrgName,
    string AumYi,
    string AumTier,
    int LiveProductCount,
    int ExpiredProductCount,
    int TotalProductCount,
    int ManagerCount,
    int? CompositeStar,
    FundCompanyListSegment Segment,
    FundCompanyNavStatus NavStatus);
