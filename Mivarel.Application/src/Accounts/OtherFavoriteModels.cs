using System.Text.Json.Serialization;

namespace Mivarel.Application.Accounts;

/// <summary>
/// The values are stored, so 8 is unused and Other is 9. Do not renumber existing
/// values.
/// </summary>
public enum OtherProductKind
{
    Insurance = 1,
    PaperGold = 2,
    CrudeOil = 3,
    Deposit = 4,
    MoneyMarketFund = 5,
    ExchangeTraded = 6,
    Option = 7,
    Other = 9,
}

/// <summary>
/// 其他收藏列表头。每个账户可有多个列表，全局仅一个默认列表（<c>IsDefault = true</c>）。
/// 磁盘存储：<c>{ListId}.dat</c>，<c>Name</c> 用于人类可读标识与展示。
/// </summary>
public sealed class OtherFavoriteListRecord
{
    /// <summary>
    /// Also used as the file name {Id}.dat, so it must stay stable once created.
    /// </summary>
    public string Id { get; init; } = string.Empty;

    public string Name { get; init; } = string.Empty;

    /// <summary>
    /// Unix epoch milliseconds.
    /// </summary>
    public long CreatedAtMs { get; init; }

    /// <summary>手动修改名称时填充，用于未来可能的 UI"最近修改"提示。</summary>
    public long RenamedAtMs { get; init; }

    /// <summary>末次导入对齐服务器（per-list checkpoint），迁移与导入使用。</summary>
    public long LastSyncedAtMs { get; init; }

    /// <summary>
    /// Mutable so the store can move the default flag between lists.
    /// </summary>
    public bool IsDefault { get; set; }

    /// <summary>
    /// Flags a list with no funds.
    /// </summary>
    public bool IsEmpty { get; set; }
}

/// <summary>
/// 单条收藏项。
/// FavFund 走 <see cref="RecentFundViewRecord"/> 共享存储（跨 list 共用基金详情缓存）。
/// Insurance / PaperGold / CrudeOil / Deposit / Other 全是自定义项，独立落盘。
/// </summary>
public sealed class OtherFavoriteFundRecord
{
    public string ListId { get; set; } = string.Empty;

    public OtherProductKind Kind { get; set; } = OtherProductKind.Other;

    public string FundCode { get; set; } = string.Empty;

    public string FundName { get; set; } = string.Empty;

    /// <summary>创建时的单价（custom only；FavFund 由详情接口兜底）。</summary>
    public decimal Nav { get; set; }

    /// <summary>创建时的净值日期（YYYYMMDD，custom only）。FavFund 走详情 cache.meta.updatedAt。</summary>
    public int NavDate { get; set; }

    /// <summary>老版 v3+ 字段。FavFund 老版带入；custom 项附加备注（如银行名 / 起投金额）。</summary>
    public string Remark { get; set; } = string.Empty;

    /// <summary>
    /// Unix epoch milliseconds when the item was added.
    /// </summary>
    public long AddedAtMs { get; set; }
}
