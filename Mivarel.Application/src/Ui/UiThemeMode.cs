namespace Mivarel.Application.Ui;

/// <summary>
/// Dark is listed first, so it is the default (zero) value; Auto follows the system.
/// </summary>
public enum UiThemeMode
{
    Dark,
    Light,
    Auto
}
