/*
 * Turns a status bar index entry plus a quote input, a daily bar or a publisher lookup into a
 * Mapped row holding display text, change percent and tone sign. Each path first turns a
 * non-positive price into a placeholder row. It then settles the previous close through
 * GatePrevClose with an optional prior-close callback and formats through
 * StatusBarIndexQuoteTextPresenter.Format. No UI instance state is read or written.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>板块 entry + 报价输入 → 指数行文本/tone 纯映射。不触 UI 实例状态。</summary>
public static class StatusBarIndexQuoteMapPresenter
{
    /// <summary>instrument 但 quote 无价时 WPF 行占位。</summary>
    public static Mapped Placeholder(IndexMarketEntry entry) =>
        new(entry.Code, entry.DisplayName, "---", "---", 0, HasPrice: false);

    /// <summary>由最新价与前收映射；无价时返回占位。</summary>
    public static Mapped FromLastPrev(IndexMarketEntry entry, double last, double prevClose)
    {
        // A zero or negative last price counts as no price, so it never reaches Format and the row
        // gets placeholders with HasPrice false.
        if (last <= 0d)
        {
            return Placeholder(entry);
        }

        var (lastText, change, tone) = StatusBarIndexQuoteTextPresenter.Format(last, prevClose);
        return new Mapped(entry.Code, entry.DisplayName, lastText, change, tone, HasPrice: true);
    }

    /// <summary>盘中报价输入 → PrevClose gate → [FromLastPrev]。
    /// [tryGetPriorClose] 为 UI 侧补缺闭包（按代码取上个交易日收盘价）。</summary>
    public static Mapped FromQuoteInput(
        IndexMarketEntry entry,
        IndexMarketQuoteInput input,
        Func<string, double>? tryGetPriorClose = null)
    {
        if (input.Last <= 0d)
        {
            return Placeholder(entry);
        }

        // Without a callback, 0 is passed as the gathered prior close, leaving GatePrevClose with
        // only the quote's own fields.
        var gatherPrev = tryGetPriorClose is null ? 0d : tryGetPriorClose(entry.Code);
        var effectivePrev = IndexMarketQuoteInputBuildPresenter.GatePrevClose(input.PrevClose, input.Open, input.Low, gatherPrev);
        return FromLastPrev(entry, input.Last, effectivePrev);
    }

    /// <summary>未到时段/半截 tick 时使用本会话已缓存日线价（板块刷新 / feed WPF fallback）。</summary>
    public static Mapped FromDailyBar(
        IndexMarketEntry entry,
        Mivarel.Application.AppNode.MarketDailyBar? bar,
        Func<string, double>? tryGetPriorClose = null)
    {
        // A missing bar and a bar with a non-positive close both give the placeholder, before the
        // callback is ever invoked.
        if (bar is null || bar.Close <= 0d)
        {
            return Placeholder(entry);
        }

        var gatherPrev = tryGetPriorClose is null ? 0d : tryGetPriorClose(entry.Code);
        var effectivePrev = IndexMarketQuoteInputBuildPresenter.GatePrevClose(bar.PrevClose, bar.Open, bar.Low, gatherPrev);
        return FromLastPrev(entry, bar.Close, effectivePrev);
    }

    /// <summary>
    /// 从 <paramref name="statusBarEntries"/> 逐项查 <c>IndexQuoteBoardPublisher</c> 的报价输入并映射；
    /// 无输入的 entry 返回占位行。
    /// </summary>
    public static IReadOnlyList<Mapped> ProjectPublisherSnapshot(
        IReadOnlyList<IndexMarketEntry> statusBarEntries,
        Func<string, double>? tryGetPriorClose = null)
    {
        var outList = new List<Mapped>(statusBarEntries.Count);
        for (var i = 0; i < statusBarEntries.Count; i++)
        {
            var entry = statusBarEntries[i];
            // Entries the publisher has no input for still get a placeholder row, so the result
            // has one row per entry in the same order as statusBarEntries.
            if (IndexQuoteBoardPublisher.TryGetInput(entry.Code, out var input))
            {
                outList.Add(FromQuoteInput(entry, input, tryGetPriorClose));
            }
            else
            {
                outList.Add(Placeholder(entry));
            }
        }

        return outList;
    }

    /// <summary>
    /// HasPrice separates a real quote from a placeholder; ToneSign is 1, -1 or 0 as set by Format,
    /// and always 0 for placeholders.
    /// </summary>
    public readonly record struct Mapped(
        string Code,
        string DisplayName,
        string LastText,
        string ChangePercentText,
        int ToneSign,
        bool HasPrice);
}
