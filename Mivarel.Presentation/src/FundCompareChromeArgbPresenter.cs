/*
 * Holds two parallel palettes of ARGB tuples that all have alpha 0xFF: the unprefixed set is for
 * dark and the Light-prefixed set is for light. Seven Resolve methods pick one by the current
 * theme. IsLight reads UiTypography.Current.Theme on every call, and any theme other than Light
 * gets the unprefixed set.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 基金比较页绘图色（ARGB），按当前主题解析深色或浅色值。
/// </summary>
public static class FundCompareChromeArgbPresenter
{
    public static (byte A, byte R, byte G, byte B) Benchmark => (0xFF, 0x9A, 0xA0, 0xA6);

    public static (byte A, byte R, byte G, byte B) BorderDark => (0xFF, 0x33, 0x33, 0x33);
    public static (byte A, byte R, byte G, byte B) SurfaceDeep => (0xFF, 0x14, 0x14, 0x14);
    public static (byte A, byte R, byte G, byte B) Gold => (0xFF, 0xFF, 0xD7, 0x00);
    public static (byte A, byte R, byte G, byte B) Cyan => (0xFF, 0x00, 0xFF, 0xFF);
    public static (byte A, byte R, byte G, byte B) ZebraRow => (0xFF, 0x0A, 0x0A, 0x0A);
    public static (byte A, byte R, byte G, byte B) CellBorder => (0xFF, 0x28, 0x28, 0x28);

    /// <summary>
    /// Each Light entry pairs by suffix with the unprefixed entry above it. LightBorderDark and
    /// LightCellBorder share the same bytes, so both borders match in the light theme.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) LightBenchmark => (0xFF, 0x5B, 0x65, 0x72);
    public static (byte A, byte R, byte G, byte B) LightBorderDark => (0xFF, 0xD5, 0xDB, 0xE3);
    public static (byte A, byte R, byte G, byte B) LightSurfaceDeep => (0xFF, 0xFF, 0xFF, 0xFF);
    public static (byte A, byte R, byte G, byte B) LightGold => (0xFF, 0xB4, 0x82, 0x00);
    public static (byte A, byte R, byte G, byte B) LightCyan => (0xFF, 0x00, 0x83, 0x8F);
    public static (byte A, byte R, byte G, byte B) LightZebraRow => (0xFF, 0xF7, 0xF8, 0xFA);
    public static (byte A, byte R, byte G, byte B) LightCellBorder => (0xFF, 0xD5, 0xDB, 0xE3);

    public static bool IsLight => UiTypography.Current.Theme == UiThemeMode.Light;

    /// <summary>
    /// Each Resolve evaluates IsLight once and returns a new tuple, so a caller holding an earlier
    /// result keeps the old theme's color until it resolves again.
    /// </summary>
    public static (byte A, byte R, byte G, byte B) ResolveBenchmark() => IsLight ? LightBenchmark : Benchmark;
    public static (byte A, byte R, byte G, byte B) ResolveBorderDark() => IsLight ? LightBorderDark : BorderDark;
    public static (byte A, byte R, byte G, byte B) ResolveSurfaceDeep() => IsLight ? LightSurfaceDeep : SurfaceDeep;
    public static (byte A, byte R, byte G, byte B) ResolveGold() => IsLight ? LightGold : Gold;
    public static (byte A, byte R, byte G, byte B) ResolveCyan() => IsLight ? LightCyan : Cyan;
    public static (byte A, byte R, byte G, byte B) ResolveZebraRow() => IsLight ? LightZebraRow : ZebraRow;
    public static (byte A, byte R, byte G, byte B) ResolveCellBorder() => IsLight ? LightCellBorder : CellBorder;
}
