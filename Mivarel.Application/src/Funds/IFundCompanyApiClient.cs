namespace Mivarel.Application.Funds;

/// <summary>
/// 独立基金公司目录端口：与 <see cref="IFundCompanyListClient"/>（NodeServer /fund/company_list）分离，
/// 对齐老客户端 fundComAll.json / fundCom_for_sele.json 与 FUND_CMD_COMMANDWORDS_FUND_COM。
/// </summary>
public interface IFundCompanyApiClient
{
    /// <summary>
    /// hfid picks the company directory; pageSize caps the result.
    /// </summary>
    Task<IReadOnlyList<FundCompanyOption>> ListCompaniesAsync(int hfid, string keyword, int pageSize, CancellationToken cancellationToken);
}
