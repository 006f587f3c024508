/*
 * Derives UI font sizes from a few base sizes by subtracting a small step and then raising the
 * result to a fixed floor, so shrinking the base never goes below 9 to 12 points. ResolveStatsGrid
 * chains its four sizes so that each tier stays strictly above the one before.
 */
using System;

namespace Mivarel.Presentation;

/// <summary>
/// 行情统计卡、板块列表、副图图例、侧栏等文字档位。
/// </summary>
public static class IndexMarketTypographyScalePresenter
{
    /// <summary>统计卡：仅三档字号（卡内一致）：细节/标题/计数 · 涨跌百分比 · 总板块。图标不参与档位。</summary>
    public readonly record struct StatsGridSizes(double Detail, double HeroChange, double Hero, double Glyph);

    /// <summary>
    /// Detail is at least 10, the change size at least one above detail, and the hero size at least
    /// four above that. For example, base 13 gives 12, 13, 17 and glyph 13, and base 9 gives 10,
    /// 11, 15 and glyph 12.
    /// </summary>
    public static StatsGridSizes ResolveStatsGrid(double boardRowFontSize)
    {
        double detail = Math.Max(10d, boardRowFontSize - 1d);
        double heroChange = Math.Max(detail + 1d, boardRowFontSize);
        double hero = Math.Max(heroChange + 4d, boardRowFontSize + 4d);
        double glyph = Math.Max(12d, heroChange);
        return new StatsGridSizes(detail, heroChange, hero, glyph);
    }

    public static double ResolveBoardHeaderSize(double boardRowFontSize) =>
        Math.Max(10d, boardRowFontSize - 1d);

    public static double ResolveSubLegendSize(double chartAxisFontSize) =>
        Math.Max(9d, chartAxisFontSize - 2d);

    public static double ResolveQuoteListSize(double sidePanelFontSize) =>
        Math.Max(10d, sidePanelFontSize - 1d);

    public static double ResolveSideChipSize(double sidePanelFontSize) =>
        Math.Max(10d, sidePanelFontSize - 1d);

    public static double ResolveSideTagSize(double sidePanelFontSize) =>
        Math.Max(10d, sidePanelFontSize - 2d);

    public static double ResolveBoardRowFloor12(double boardRowFontSize) =>
        Math.Max(12d, boardRowFontSize);
}
