using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>
/// 纯 DTO：一个视窗内的最高价 / 最低价极值批注。
/// </summary>
/// <param name="VisibleBarIndex">范围 <c>[0, visibleBars.Count)</c> 内的原始视窗索引。</param>
/// <param name="Price">该条的原始 high（最高价极值）或 low（最低价极值）。</param>
/// <param name="IsHigh"><c>true</c> = 最高价极值（上方批注）；<c>false</c> = 最低价极值（下方批注）。</param>
public sealed record IndexMarketExtremeLabel(
    int VisibleBarIndex,
    double Price,
    bool IsHigh);

/// <summary>
/// 指数市场叠加「最高/最低 (High/Low)」批注的纯计算；
/// 对应 WinUI 的 <c>IndexMarketPage.DrawDailyExtremeAnnotations</c>。
///
/// <para>
/// 只使用当前视窗内的条目计算极值，不缓存旧结果，因此切换周期后不会残留旧极值。
/// </para>
///
/// <para>
/// <b>并列裁定。</b> 价格相同时保留最早出现的条目。
/// </para>
/// </summary>
public static class IndexMarketExtremeAnnotator
{
    /// <summary>
    /// 返回 0–2 项的视窗内极值标签：High 最大的条目，以及 Low 最小的条目。
    /// 两者落在同一条目时只返回最高价标签。
    ///
    /// <para>
    /// 视窗为空时返回空列表。
    /// </para>
    /// </summary>
    /// <param name="visibleBars">预派生的视窗内 OHLC 条目。</param>
    public static IReadOnlyList<IndexMarketExtremeLabel> FindVisibleExtremes(
        IReadOnlyList<IndexMarketOhlcBar> visibleBars)
    {
        // A null list throws here on Count rather than returning empty.
        if (visibleBars.Count == 0)
        {
            return Array.Empty<IndexMarketExtremeLabel>();
        }

        // 使用严格比较，并列时保留最早的索引。
        int highIndex = 0;
        int lowIndex = 0;
        double highPrice = visibleBars[0].High;
        double lowPrice = visibleBars[0].Low;
        // Starts at 1 because bar 0 already seeds both extremes; a single bar yields only the high
        // label.
        for (int i = 1; i < visibleBars.Count; i++)
        {
            // Strict greater-than keeps the earliest bar when highs tie.
            if (visibleBars[i].High > highPrice)
            {
                highPrice = visibleBars[i].High;
                highIndex = i;
            }
            // Strict less-than keeps the earliest bar when lows tie; NaN prices never replace the
            // seed.
            if (visibleBars[i].Low < lowPrice)
            {
                lowPrice = visibleBars[i].Low;
                lowIndex = i;
            }
        }

        // The high label is always first, so callers can rely on index 0 being the high when the
        // list is non-empty.
        var labels = new List<IndexMarketExtremeLabel>(capacity: 2)
        {
            new(highIndex, highPrice, IsHigh: true),
        };

        // 最高与最低落在同一条目时只保留最高价标签。
        if (lowIndex != highIndex)
        {
            labels.Add(new IndexMarketExtremeLabel(lowIndex, lowPrice, IsHigh: false));
        }

        return labels;
    }
}
