namespace Mivarel.Presentation;

/// <summary>
/// What Enter does in the keypad.
/// </summary>
public enum FundKeypadConfirmAction
{
    None,
    FirstItem,
    SelectedIndex,
    TabCommand
}
