/*
 * Decides, from a row's session timeline and the current time, whether its session fields should
 * be blanked and whether the pre-open hint shows. ShouldClearSessionFields resolves the timeline
 * from code and category. It then uses the A-share pre-open check for A-share timelines and the
 * non-A-share blank window for all others. ApplyPreOpenHold takes that result as hold and zeroes
 * the fields.
 */
namespace Mivarel.Presentation;

/// <summary>
/// A 股 vs 美/港指数行情行为对比门（纯逻辑）。
/// - A 股：午休保留午前/午后会话字段，仅夜盘/非交易日整窗 blank；
/// - 美股/港股/外汇/期货等：<see cref="IndexMarketSessionTimeline.IsNonAsharePreOpenBlankWindow"/> 内整窗清零会话字段。
/// </summary>
public static class IndexMarketAshareQuoteGate
{
    /// <summary>A 股未开盘门提示文案。</summary>
    public static string PreOpenBrowseHintText => IndexMarketAshareQuoteGateCopyPresenter.PreOpenBrowseHint;

    /// <summary>
    /// A股 / all 视图未开盘时是否展示门提示。
    /// </summary>
    public static bool ShouldShowPreOpenBrowseHint(string? browseCategoryKey, DateTime? now = null)
    {
        // Outside A-share pre-open the hint is never shown, whatever the category key.
        if (!IndexMarketSessionTimeline.IsAsharePreOpen(now))
            return false;
        // A null or blank key counts as "all". The key is trimmed and compared case-sensitively,
        // so " ashare " matches but "AShare" does not.
        var key = string.IsNullOrWhiteSpace(browseCategoryKey) ? "all" : browseCategoryKey.Trim();
        return string.Equals(key, "all", StringComparison.Ordinal)
               || string.Equals(key, "ashare", StringComparison.Ordinal);
    }

    /// <summary>
    /// 本轮是否应对该行清零会话 OHLCV。
    /// A 股：午休保留；夜盘/休市/非交易日 blank。
    /// 非 A 股：仅 <see cref="IndexMarketSessionTimeline.IsNonAsharePreOpenBlankWindow"/> 为真时 blank。
    /// </summary>
    public static bool ShouldClearSessionFields(
        string? code,
        IndexMarketCategory category = IndexMarketCategory.AShare,
        DateTime? now = null)
    {
        var timeline = IndexMarketSessionTimeline.Resolve(code, category);
        // A-share rows ignore the non-A-share window, and the pre-open check decides alone.
        if (IndexMarketSessionTimeline.IsAshareTimeline(timeline))
            return IndexMarketSessionTimeline.IsAsharePreOpen(now);
        return IndexMarketSessionTimeline.IsNonAsharePreOpenBlankWindow(timeline, now);
    }

    /// <summary>
    /// Returns exactly what ShouldClearSessionFields returns for the same arguments.
    /// </summary>
    [Obsolete("后续 IndexMarketBoardRowModel.ShouldHoldAtPrevClose 应改用 ShouldClearSessionFields；兼容旧调用。")]
    public static bool ShouldHoldAtPrevClose(
        string? code,
        IndexMarketCategory category = IndexMarketCategory.AShare,
        DateTime? now = null) =>
        ShouldClearSessionFields(code, category, now);

    /// <summary>
    /// 非交易时段将会话快照 OHLCV 清零。
    /// </summary>
    public static void ApplyPreOpenHold(
        ref double last,
        double prevClose,
        ref double open,
        ref double high,
        ref double low,
        ref double volume,
        ref double amount,
        bool hold)
    {
        // When hold is false, no ref argument is changed.
        if (!hold)
            return;

        // 非交易日 / 开盘前会话快照一律清零
        open = 0;
        high = 0;
        low = 0;
        volume = 0;
        amount = 0;
    }
}
