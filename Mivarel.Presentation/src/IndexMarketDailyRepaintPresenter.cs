/*
 * Lets the daily chart skip a full redraw when the incoming bars look the same as those already
 * painted. The check uses only cheap signals: both lists non-empty, equal counts, matching codes
 * and an identical last bar.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 日线是否可跳过整表重绘（WinForms 仅转发 <c>ShouldSkipSameDailyRepaint</c>）。
/// </summary>
public static class IndexMarketDailyRepaintPresenter
{
    /// <summary>
    /// 与当前已绘日 K 为同一代码、同条数且末笔 OHLC 不变时可跳过整表重绘（异步回包合并等）；
    /// 条数变化、末笔变化或空数组一律强制重绘。
    /// </summary>
    public static bool ShouldSkipSameDailyRepaint(
        string? paintedCode,
        IReadOnlyList<IndexMarketOhlcBar>? paintedBars,
        string? incomingCode,
        IReadOnlyList<IndexMarketOhlcBar>? incomingBars)
    {
        // A null or empty list on either side forces a repaint.
        if (paintedBars is null || paintedBars.Count <= 0 || incomingBars is null || incomingBars.Count <= 0)
        {
            return false;
        }

        if (paintedBars.Count != incomingBars.Count)
        {
            return false;
        }

        var pc = (paintedCode ?? string.Empty).Trim();
        var ic = (incomingCode ?? string.Empty).Trim();
        // Codes compare trimmed and case-insensitively, and an empty code never matches.
        if (pc.Length == 0 || ic.Length == 0 ||
            !string.Equals(pc, ic, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var pl = paintedBars[^1];
        var il = incomingBars[^1];
        // Only the last bar's trade date and OHLC are compared, using exact double equality, so
        // even a tiny change in the last close forces a repaint.
        return string.Equals(pl.TradeDate, il.TradeDate, StringComparison.Ordinal) &&
               pl.Open == il.Open &&
               pl.High == il.High &&
               pl.Low == il.Low &&
               pl.Close == il.Close;
    }
}
