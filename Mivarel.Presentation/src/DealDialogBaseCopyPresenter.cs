/*
 * Builds messages naming a type that lacks a required host. The localized template comes from
 * UiMessages.Get with a Chinese default, and the type name is placed into its {0} slot.
 */
using Mivarel.Domain;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

public static class DealDialogBaseCopyPresenter
{
    public static string FormatMissingValidationBarHost(string typeName)
    {
        // Formatted under invariant culture. A localized template without a {0} slot drops the
        // type name.
        return string.Format(
            System.Globalization.CultureInfo.InvariantCulture,
            UiMessages.Get("DealDialogBaseFormatMissingValidationBarHost", "{0} 未覆盖 ValidationBarHost"),
            typeName);
    }

    public static string FormatMissingTradeDatePickerHost(string typeName)
    {
        return string.Format(
            System.Globalization.CultureInfo.InvariantCulture,
            UiMessages.Get("DealDialogBaseFormatMissingTradeDatePickerHost", "{0} 未覆盖 TradeDatePickerHost"),
            typeName);
    }
}
