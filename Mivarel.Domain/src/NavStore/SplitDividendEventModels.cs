namespace Mivarel.Domain.NavStore;

/// <summary>
/// 基金分红事件的待写入行模型。
/// </summary>
/// <remarks>
/// 主键=<c>(fund_code, ex_date, revision)</c>；行以整体内容判定相等。
/// </remarks>
public sealed record FundDividendEventRow(string FundCode, int ExDate, int? ReinvestDate, long DividendPerUnit, long Revision)
{
    /// <summary>主键成分：基金代码。</summary>
    public string FundCode { get; init; } = FundCode;

    /// <summary>主键成分：除息日。</summary>
    public int ExDate { get; init; } = ExDate;

    /// <summary>再投资日（<c>null</c> 表示无可填值）。</summary>
    public int? ReinvestDate { get; init; } = ReinvestDate;

    /// <summary>每份单位分红金额（定点整数）。</summary>
    public long DividendPerUnit { get; init; } = DividendPerUnit;

    /// <summary>主键成分：同交易日同基事件叠加版本号。</summary>
    public long Revision { get; init; } = Revision;
}

/// <summary>
/// 基金拆分折算事件的待写入行模型。
/// </summary>
/// <remarks>
/// 主键=<c>(fund_code, split_date, revision)</c>；行以整体内容判定相等。
/// </remarks>
public sealed record FundSplitEventRow(string FundCode, int SplitDate, long RatioNum, long RatioDen, long Revision)
{
    /// <summary>主键成分：基金代码。</summary>
    public string FundCode { get; init; } = FundCode;

    /// <summary>主键成分：折算日。</summary>
    public int SplitDate { get; init; } = SplitDate;

    /// <summary>折算分子（定点整数）。</summary>
    public long RatioNum { get; init; } = RatioNum;

    /// <summary>折算分母（定点整数）。</summary>
    public long RatioDen { get; init; } = RatioDen;

    /// <summary>主键成分：同交易日同基事件叠加版本号。</summary>
    public long Revision { get; init; } = Revision;
}
