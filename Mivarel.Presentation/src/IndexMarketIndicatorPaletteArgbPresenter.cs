/*
 * Holds two 8-entry ARGB colour tables for indicators and drawn lines, one dark and one light,
 * aligned by index so a colour index means the same slot in either theme. ResolvePalette picks a
 * table from the current UI theme each time it is called.
 */
using Mivarel.Application.Ui;
using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>
/// 指标 / 画线配色方案 ARGB 板（与 WinUI SolidColorBrush 解耦）。
/// </summary>
public static class IndexMarketIndicatorPaletteArgbPresenter
{
    /// <summary>深色主题（原始方案）。</summary>
    public static IReadOnlyList<(byte A, byte R, byte G, byte B)> Palette { get; } = new[]
    {
        ((byte)255, (byte)255, (byte)255, (byte)255),
        ((byte)255, (byte)255, (byte)200, (byte)50),
        ((byte)255, (byte)255, (byte)80, (byte)200),
        ((byte)255, (byte)80, (byte)220, (byte)120),
        ((byte)255, (byte)80, (byte)200, (byte)255),
        ((byte)255, (byte)255, (byte)214, (byte)0),
        ((byte)255, (byte)64, (byte)158, (byte)255),
        ((byte)255, (byte)255, (byte)120, (byte)80),
    };

    /// <summary>Light 主题：在淡底上保证对比度（与深色调色板索引对齐）。</summary>
    public static IReadOnlyList<(byte A, byte R, byte G, byte B)> LightPalette { get; } = new[]
    {
        ((byte)255, (byte)26, (byte)31, (byte)38),      // 0 白 → 主文色
        ((byte)255, (byte)180, (byte)120, (byte)0),     // 1 黄 → 琥珀
        ((byte)255, (byte)200, (byte)40, (byte)140),    // 2 粉紫
        ((byte)255, (byte)0, (byte)140, (byte)80),      // 3 绿
        ((byte)255, (byte)0, (byte)120, (byte)180),     // 4 青蓝
        ((byte)255, (byte)180, (byte)130, (byte)0),     // 5 亮黄 → 暗金
        ((byte)255, (byte)14, (byte)137, (byte)216),    // 6 蓝
        ((byte)255, (byte)200, (byte)70, (byte)40),     // 7 橙红
    };

    /// <summary>
    /// Reads the theme on every access, so a theme change takes effect on the next lookup without
    /// any reset.
    /// </summary>
    public static bool IsLight => UiTypography.Current.Theme == UiThemeMode.Light;

    /// <summary>
    /// Any theme other than Light gets the dark table.
    /// </summary>
    public static IReadOnlyList<(byte A, byte R, byte G, byte B)> ResolvePalette()
        => IsLight ? LightPalette : Palette;
}
