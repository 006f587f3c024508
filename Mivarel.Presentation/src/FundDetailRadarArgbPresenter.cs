/*
 * Supplies ARGB tuples for the detail radar chart. Grid and axis colours switch between the
 * default and Light sets by the current UI theme, while gold, gold fill and label stroke are the
 * same in both themes.
 */
namespace Mivarel.Presentation;

public static class FundDetailRadarArgbPresenter
{
    public static (byte A, byte R, byte G, byte B) Grid => (70, 208, 214, 224);

    public static (byte A, byte R, byte G, byte B) Axis => (90, 208, 214, 224);

    public static (byte A, byte R, byte G, byte B) Gold => (255, 212, 175, 55);

    public static (byte A, byte R, byte G, byte B) GoldFill => (72, 212, 175, 55);

    public static (byte A, byte R, byte G, byte B) LabelStroke => (255, 24, 24, 24);

    public static (byte A, byte R, byte G, byte B) LightGrid => (110, 183, 190, 201);

    public static (byte A, byte R, byte G, byte B) LightAxis => (140, 120, 130, 145);

    /// <summary>
    /// Read on every call, so each Resolve method follows theme changes without caching.
    /// </summary>
    public static bool IsLight => UiTypography.Current.Theme == Mivarel.Application.Ui.UiThemeMode.Light;

    public static (byte A, byte R, byte G, byte B) ResolveGrid() => IsLight ? LightGrid : Grid;

    public static (byte A, byte R, byte G, byte B) ResolveAxis() => IsLight ? LightAxis : Axis;

    public static (byte A, byte R, byte G, byte B) ResolveGold() => Gold;

    public static (byte A, byte R, byte G, byte B) ResolveGoldFill() => GoldFill;

    public static (byte A, byte R, byte G, byte B) ResolveLabelStroke() => LabelStroke;
}
