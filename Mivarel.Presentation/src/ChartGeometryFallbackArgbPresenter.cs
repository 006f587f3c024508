using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// Shared ARGB fallbacks for chart-family geometry strokes/fills, used when a brush resource
/// cannot be resolved.
/// </summary>
public static class ChartGeometryFallbackArgbPresenter
{
    /// <summary>Missing-series text.</summary>
    public static (byte A, byte R, byte G, byte B) SeriesMissing => (255, 139, 149, 163);

    /// <summary>Splice missing-series fallback; same as <see cref="SeriesMissing"/>.</summary>
    public static (byte A, byte R, byte G, byte B) SpliceSeriesMissing => SeriesMissing;

    /// <summary>Chart card border / panel background / gridline stroke.</summary>
    public static (byte A, byte R, byte G, byte B) Grid => (255, 48, 52, 59);

    /// <summary>Main series stroke accent.</summary>
    public static (byte A, byte R, byte G, byte B) MainSeries => (255, 14, 137, 216);

    /// <summary>Crosshair hair — <c>#9AA0A6</c>.</summary>
    public static (byte A, byte R, byte G, byte B) Crosshair => (255, 154, 160, 166);

    /// <summary>Main series dim (reference line alpha 128).</summary>
    public static (byte A, byte R, byte G, byte B) RefLineDim => (128, 14, 137, 216);

    /// <summary>Hover guide — <c>#90FFFFFF</c>.</summary>
    public static (byte A, byte R, byte G, byte B) HoverGuide => (0x90, 0xFF, 0xFF, 0xFF);

    /// <summary>Axis tick text.</summary>
    public static (byte A, byte R, byte G, byte B) AxisText => (255, 139, 149, 163);

    /// <summary>Axis spine line.</summary>
    public static (byte A, byte R, byte G, byte B) AxisLine => (255, 59, 63, 70);

    /// <summary>Sub-bar axis label — gray @ ~69% alpha.</summary>
    public static (byte A, byte R, byte G, byte B) MinuteAxisText => (0xAF, 130, 130, 130);

    /// <summary>Last-value badge fill.</summary>
    public static (byte A, byte R, byte G, byte B) TooltipSurface => (255, 32, 41, 54);

    /// <summary>Last-value badge stroke.</summary>
    public static (byte A, byte R, byte G, byte B) TooltipBorder => (255, 48, 52, 59);

    /// <summary>Page skeleton panel fill.</summary>
    public static (byte A, byte R, byte G, byte B) Skeleton => (255, 48, 52, 59);

    /// <summary>Page skeleton highlight.</summary>
    public static (byte A, byte R, byte G, byte B) SkeletonHighlight => (255, 95, 104, 117);

    /// <summary>True when the current UI theme is light.</summary>
    public static bool IsLight => UiTypography.Current.Theme == UiThemeMode.Light;

    /// <summary>Light theme missing-series text.</summary>
    public static (byte A, byte R, byte G, byte B) LightSeriesMissing => (255, 91, 101, 114);

    /// <summary>Light paper grid / gridline.</summary>
    public static (byte A, byte R, byte G, byte B) LightGrid => (255, 213, 219, 227);

    /// <summary>Light paper crosshair.</summary>
    public static (byte A, byte R, byte G, byte B) LightCrosshair => (255, 154, 163, 173);

    /// <summary>Light paper hover guide (subtle).</summary>
    public static (byte A, byte R, byte G, byte B) LightHoverGuide => (0x33, 0, 0, 0);

    /// <summary>Light paper axis labels.</summary>
    public static (byte A, byte R, byte G, byte B) LightAxisText => (255, 91, 101, 114);

    /// <summary>Light paper axis spine / stroke.</summary>
    public static (byte A, byte R, byte G, byte B) LightAxisLine => (255, 213, 219, 227);

    /// <summary>Light paper sub-bar axis label.</summary>
    public static (byte A, byte R, byte G, byte B) LightMinuteAxisText => (0xAF, 91, 101, 114);

    /// <summary>Light paper last-value badge fill.</summary>
    public static (byte A, byte R, byte G, byte B) LightTooltipSurface => (255, 238, 241, 245);

    /// <summary>Light paper last-value badge stroke.</summary>
    public static (byte A, byte R, byte G, byte B) LightTooltipBorder => (255, 213, 219, 227);

    /// <summary>Light paper page skeleton panel fill.</summary>
    public static (byte A, byte R, byte G, byte B) LightSkeleton => (255, 226, 231, 238);

    /// <summary>Light paper page skeleton highlight.</summary>
    public static (byte A, byte R, byte G, byte B) LightSkeletonHighlight => (255, 213, 219, 227);

    /// <summary>Missing-series fallback resolved for the active shell theme.</summary>
    public static (byte A, byte R, byte G, byte B) ResolveSeriesMissing() =>
        IsLight ? LightSeriesMissing : SeriesMissing;

    /// <summary>Splice missing fallback for the active shell theme.</summary>
    public static (byte A, byte R, byte G, byte B) ResolveSpliceSeriesMissing() =>
        IsLight ? LightSeriesMissing : SpliceSeriesMissing;

    /// <summary>Grid / gridline fallback for the active shell theme.</summary>
    public static (byte A, byte R, byte G, byte B) ResolveGrid() =>
        IsLight ? LightGrid : Grid;

    /// <summary>Crosshair fallback for the active shell theme.</summary>
    public static (byte A, byte R, byte G, byte B) ResolveCrosshair() =>
        IsLight ? LightCrosshair : Crosshair;

    /// <summary>Hover guide fallback for the active shell theme.</summary>
    public static (byte A, byte R, byte G, byte B) ResolveHoverGuide() =>
        IsLight ? LightHoverGuide : HoverGuide;

    /// <summary>Axis tick text fallback for the active shell theme.</summary>
    public static (byte A, byte R, byte G, byte B) ResolveAxisText() =>
        IsLight ? LightAxisText : AxisText;

    /// <summary>Axis spine fallback for the active shell theme.</summary>
    public static (byte A, byte R, byte G, byte B) ResolveAxisLine() =>
        IsLight ? LightAxisLine : AxisLine;

    /// <summary>Minute axis label fallback for the active shell theme.</summary>
    public static (byte A, byte R, byte G, byte B) ResolveMinuteAxisText() =>
        IsLight ? LightMinuteAxisText : MinuteAxisText;

    /// <summary>Last-value badge fill fallback for the active shell theme.</summary>
    public static (byte A, byte R, byte G, byte B) ResolveTooltipSurface() =>
        IsLight ? LightTooltipSurface : TooltipSurface;

    /// <summary>Last-value badge border fallback for the active shell theme.</summary>
    public static (byte A, byte R, byte G, byte B) ResolveTooltipBorder() =>
        IsLight ? LightTooltipBorder : TooltipBorder;

    /// <summary>Page skeleton fill fallback for the active shell theme.</summary>
    public static (byte A, byte R, byte G, byte B) ResolveSkeleton() =>
        IsLight ? LightSkeleton : Skeleton;

    /// <summary>Page skeleton highlight fallback for the active shell theme.</summary>
    public static (byte A, byte R, byte G, byte B) ResolveSkeletonHighlight() =>
        IsLight ? LightSkeletonHighlight : SkeletonHighlight;
}
