/*
 * Formats a 1-based row number in the invariant culture and flags even rows; for example, row 2 is
 * even.
 */
using System.Globalization;

namespace Mivarel.Presentation;

public static class BoardDisplayIndexPresenter
{
    public static string FormatNo(int displayIndex1Based)
        => displayIndex1Based.ToString(CultureInfo.InvariantCulture);

    public static bool IsEvenRow(int displayIndex1Based)
        => displayIndex1Based % 2 == 0;
}
