/*
 * Turns a legend ColorIndex into a color rule that doesn't depend on the platform. A non-negative
 * index selects a palette slot. A few negative codes map to fixed KDJ colors or to theme colors,
 * and any other negative falls back to the theme default.
 */
namespace Mivarel.Presentation;

/// <summary>指标图例颜色规则类别。</summary>
public enum IndexMarketLegendSegmentColorKind
{
    FixedArgb = 0,
    ThemeMuted = 1,
    ThemeCyan = 2,
    ThemeDefault = 3,
    VolumeUp = 4,
    VolumeDown = 5,
    VolumeFlat = 6,
    SubLinePalette = 7,
}

/// <summary>
/// A, R, G and B are set only for FixedArgb, and PaletteIndex only for SubLinePalette; every other
/// kind leaves them at zero.
/// </summary>
public readonly record struct IndexMarketLegendSegmentColorSpec(
    IndexMarketLegendSegmentColorKind Kind,
    byte A = 0,
    byte R = 0,
    byte G = 0,
    byte B = 0,
    int PaletteIndex = 0);

/// <summary>将图例 <c>ColorIndex</c> 解析为平台无关色规则。</summary>
public static class IndexMarketLegendSegmentColorPresenter
{
    public static IndexMarketLegendSegmentColorSpec Resolve(int colorIndex)
    {
        if (colorIndex < 0)
        {
            return colorIndex switch
            {
                -10 => FromTuple(IndexMarketPanelArgbPresenter.ResolveKdjK()),
                -11 => FromTuple(IndexMarketPanelArgbPresenter.KdjD),
                -12 => FromTuple(IndexMarketPanelArgbPresenter.KdjJ),
                -2 => new IndexMarketLegendSegmentColorSpec(IndexMarketLegendSegmentColorKind.ThemeCyan),
                -1 => new IndexMarketLegendSegmentColorSpec(IndexMarketLegendSegmentColorKind.ThemeMuted),
                _ => new IndexMarketLegendSegmentColorSpec(IndexMarketLegendSegmentColorKind.ThemeDefault),
            };
        }

        return new IndexMarketLegendSegmentColorSpec(
            IndexMarketLegendSegmentColorKind.SubLinePalette,
            PaletteIndex: colorIndex);
    }

    private static IndexMarketLegendSegmentColorSpec FromTuple((byte A, byte R, byte G, byte B) c) =>
        new(IndexMarketLegendSegmentColorKind.FixedArgb, c.A, c.R, c.G, c.B);
}
