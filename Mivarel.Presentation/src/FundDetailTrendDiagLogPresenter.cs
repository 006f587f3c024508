/*
 * Builds the diagnostic line for opening the chart flyout. The position is formatted with
 * invariant culture and "F0", so coordinates are rounded to whole numbers and do not depend on the
 * current culture.
 */
using System.Globalization;

namespace Mivarel.Presentation;

public static class FundDetailTrendDiagLogPresenter
{
    public static string BuildShowContextFlyoutLog(bool isOpenBefore, double posX, double posY)
    {
        return $"ShowFundDetailTrendContextFlyout isOpenBefore={isOpenBefore} pos=({posX.ToString("F0", CultureInfo.InvariantCulture)},{posY.ToString("F0", CultureInfo.InvariantCulture)})";
    }
}
