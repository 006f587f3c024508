/*
 * Supplies ARGB tuples for an account-asset row's selected and unselected backgrounds, and picks
 * the selected tint based on the current UI theme.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class AccountAssetsRowSelectedArgbPresenter
{
    public static (byte A, byte R, byte G, byte B) Selected => (160, 24, 56, 82);
    public static (byte A, byte R, byte G, byte B) Transparent => (0, 0, 0, 0);
    public static (byte A, byte R, byte G, byte B) LightSelected => (200, 214, 236, 250);

    /// <summary>
    /// This is evaluated on every access, so a theme change applies to the next ResolveSelected
    /// call.
    /// </summary>
    public static bool IsLight => UiTypography.Current.Theme == UiThemeMode.Light;

    public static (byte A, byte R, byte G, byte B) ResolveSelected()
    {
        return IsLight ? LightSelected : Selected;
    }

    public static (byte A, byte R, byte G, byte B) ResolveTransparent() => Transparent;
}
