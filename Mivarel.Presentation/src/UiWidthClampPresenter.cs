namespace Mivarel.Presentation;

/// <summary>
/// Shared responsive width tiers for MIVAREL desktop and mobile controls (360–1000 px range).
/// </summary>
public static class UiWidthClampPresenter
{
    /// <summary>
    /// Each name carries its own value, so changing a value leaves a misleading name.
    /// </summary>
    public const double Min0 = 0;
    public const double Min44 = 44;
    public const double Min48 = 48;
    public const double Min56 = 56;
    public const double Min72 = 72;
    public const double Min88 = 88;
    public const double Min120 = 120;
    /// <summary>
    /// Max360 and Max1000 bound the 360 to 1000 px width range.
    /// </summary>
    public const double Max360 = 360;
    public const double Max1000 = 1000;
}
