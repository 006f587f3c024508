namespace Mivarel.Application.Funds;

/// <summary>
/// 基金档案中的投资类型与风格字段。
/// </summary>
/// <param name="InvestType">投资类型，可空。</param>
/// <param name="InvestStyle">投资风格，可空。</param>
public readonly record struct FundCatalogMeta(string? InvestType, string? InvestStyle);

/// <summary>
/// 基金档案中的成立与管理人字段。
/// </summary>
/// <param name="SetupDateYyyymmdd">8 位整数日期；可空。</param>
/// <param name="CompanyName">基金管理人名称。</param>
public readonly record struct FundCatalogProfile(int? SetupDateYyyymmdd, string? CompanyName);
