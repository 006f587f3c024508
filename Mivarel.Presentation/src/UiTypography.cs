/*
 * Holds the process-wide appearance settings in one static field and derives font families and
 * scaled font sizes from them. SetCurrent normalizes the settings before storing them. Each size
 * property multiplies a fixed base size by the current scale factor at read time, so the sizes
 * follow the latest SetCurrent without any caching.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class UiTypography
{
    public const double MenuBaseFontSize = 10;
    public const double ToolbarBaseFontSize = 12;
    public const double ChartAxisBaseFontSize = 13;
    public const double StatusBaseFontSize = 13;
    public const double SidePanelBaseFontSize = 13;
    public const double BoardRowBaseFontSize = 12;

    /// <summary>
    /// These fixed family strings are separate from MonoFontFamily and UiFontFamily, which are read
    /// from the current settings.
    /// </summary>
    public const string MonoFontFamilyStack = "Consolas, Cascadia Mono, Segoe UI";
    public const string SegoeUiFontFamily = "Segoe UI";

    /// <summary>
    /// Starts from UiAppearanceSettings.Default, so reads made before any SetCurrent see the
    /// default settings.
    /// </summary>
    private static UiAppearanceSettings _current = UiAppearanceSettings.Default;

    public static UiAppearanceSettings Current => _current;

    public static void SetCurrent(UiAppearanceSettings settings)
        => _current = UiAppearanceSettings.Normalize(settings);

    public static double Scale => _current.ResolveScaleFactor();

    public static string UiFontFamily => _current.UiFontFamily;

    public static string MonoFontFamily => _current.MonoFontFamily;

    /// <summary>
    /// At a scale factor of 1.25, the 10-point menu base gives 12.5.
    /// </summary>
    public static double MenuFontSize => MenuBaseFontSize * Scale;

    public static double ToolbarFontSize => ToolbarBaseFontSize * Scale;

    public static double ChartAxisFontSize => ChartAxisBaseFontSize * Scale;

    public static double StatusFontSize => StatusBaseFontSize * Scale;

    public static double SidePanelFontSize => SidePanelBaseFontSize * Scale;

    public static double BoardRowFontSize => BoardRowBaseFontSize * Scale;
}
