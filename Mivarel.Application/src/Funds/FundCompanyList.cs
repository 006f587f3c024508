/*
 * Company list types: segment and nav-status enums, a client that fetches one page per query, and
 * a store that keeps snapshots per segment and status pair. The store also reports whether each
 * pair is ready or stale.
 */
namespace Mivarel.Application.Funds;

public enum FundCompanyListSegment
{
    PublicGm = 0,
    QsAsset = 1,
    PrivatePe = 2,
    PrivateSma = 3,
    // 表现层用词：公募 / 券商集合 / 私募 / 专户。各自取值，枚举名写入缓存文件名（list-Public-All.json）。
    Public = 4,
    Collective = 5,
    Securities = 6,
    Hedge = 7,
    Private = 8,
    Management = 9,
    Account = 10,
}

public enum FundCompanyNavStatus
{
    Active = 0,
    Inactive = 1,
    /// <summary>不按存续状态筛选（全部）。</summary>
    All = 2,
    /// <summary>
    /// Unknown is an alias of All; both are 2. Comparisons cannot tell them apart, and a switch may
    /// list only one of them.
    /// </summary>
    Unknown = All,
}

public interface IFundCompanyListClient
{
    Task<FundCompanyListPage> FetchPageAsync(FundCompanyListQuery query, CancellationToken cancellationToken);
}

public interface IFundCompanyListStore
{
    /// <summary>
    /// GetSnapshot has no default status, unlike IsReady and IsStale, which default to Active.
    /// </summary>
    FundCompanyListSnapshot GetSnapshot(FundCompanyListSegment segment, FundCompanyNavStatus navStatus);
    /// <summary>
    /// replaceAll defaults to false.
    /// </summary>
    void Publish(FundCompanyListSnapshot snapshot, bool replaceAll = false);
    bool IsReady(FundCompanyListSegment segment, FundCompanyNavStatus navStatus = FundCompanyNavStatus.Active);
    /// <summary>
    /// now and ttl are optional and default to null.
    /// </summary>
    bool IsStale(FundCompanyListSegment segment, FundCompanyNavStatus navStatus = FundCompanyNavStatus.Active, DateTimeOffset? now = null, TimeSpan? ttl = null);
}
