namespace Mivarel.Application.Funds;

/// <summary>
/// 基金对比端口：把 2–5 只基金的 <c>view4</c> 批量拉成一次性面板快照。详见
/// <c>docs/fund-compare.md</c>；服务端 NodeServer <c>/fund/compare</c> 用 <c>Task.WhenAll</c>
/// 内部并发 N 只，单只失败自隔离。
/// </summary>
public interface IFundCompareClient
{
    /// <summary>
    /// The server isolates a failure of one fund, so the snapshot can be partly filled.
    /// </summary>
    Task<FundCompareSnapshot> FetchCompareAsync(IReadOnlyList<string> codes, CancellationToken cancellationToken);

    /// <summary>系列端口：把 <c>view4?viewType=miniChart</c> 的时间序列部分拉成 <see cref="FundCompareSeriesSnapshot"/>。</summary>
    Task<FundCompareSeriesSnapshot> FetchSeriesAsync(IReadOnlyList<string> codes, string range, CancellationToken cancellationToken);

    /// <summary>大盘参照端口：把 <c>view4?viewType=console</c> 拉成 <see cref="FundCompareMarketContext"/>，
    /// 让多基金碰撞图附带客户端继而算 β/α 的当日沪深300 与 10 年期国债到期收益率。</summary>
    Task<FundCompareMarketContext> FetchMarketContextAsync(CancellationToken cancellationToken);
}
