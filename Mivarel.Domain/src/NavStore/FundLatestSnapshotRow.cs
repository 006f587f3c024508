namespace Mivarel.Domain.NavStore;

/// <summary>
/// 基金最新净值快照的待写入行模型（每只基金一行，含最新交易日与上一交易日的净值）。
/// </summary>
public sealed record FundLatestSnapshotRow(
    string FundCode,
    string FundName,
    string InvestType,
    string InvestStyle,
    int TradeDate,
    long? UnitNav,
    long? AccNav,
    long? AdjNav,
    int? PrevTradeDate,
    long? PrevUnitNav,
    long? PrevAccNav,
    long? PrevAdjNav,
    long? RiseValue,
    long? RiseRate,
    long Revision,
    long UpdatedAt)
{
    /// <summary>主键：基金代码。</summary>
    public string FundCode { get; init; } = FundCode;

    /// <summary>基金全称。</summary>
    public string FundName { get; init; } = FundName;

    /// <summary>投资类型大类。</summary>
    public string InvestType { get; init; } = InvestType;

    /// <summary>投资风格。</summary>
    public string InvestStyle { get; init; } = InvestStyle;

    /// <summary>最新交易日。</summary>
    public int TradeDate { get; init; } = TradeDate;

    /// <summary>
    /// 最新单位份额净值（<c>null</c> 表示缺失，与 0 区分）。
    /// </summary>
    public long? UnitNav { get; init; } = UnitNav;

    /// <summary>最新累计单位净值。</summary>
    public long? AccNav { get; init; } = AccNav;

    /// <summary>最新复权调整单位净值。</summary>
    public long? AdjNav { get; init; } = AdjNav;

    /// <summary>上一交易日。</summary>
    public int? PrevTradeDate { get; init; } = PrevTradeDate;

    /// <summary>上一交易日单位份额净值。</summary>
    public long? PrevUnitNav { get; init; } = PrevUnitNav;

    /// <summary>上一交易日累计单位净值。</summary>
    public long? PrevAccNav { get; init; } = PrevAccNav;

    /// <summary>上一交易日复权调整单位净值。</summary>
    public long? PrevAdjNav { get; init; } = PrevAdjNav;

    /// <summary>
    /// 最新涨跌幅值（<c>null</c> 表示缺失）。
    /// </summary>
    public long? RiseValue { get; init; } = RiseValue;

    /// <summary>最新涨跌幅率（<c>null</c> 表示缺失）。</summary>
    public long? RiseRate { get; init; } = RiseRate;

    /// <summary>写入顺序号。</summary>
    public long Revision { get; init; } = Revision;

    /// <summary>更新时刻（毫秒时间戳）。</summary>
    public long UpdatedAt { get; init; } = UpdatedAt;
}
