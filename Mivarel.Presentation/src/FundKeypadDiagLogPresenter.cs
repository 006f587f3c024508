/*
 * Builds the diagnostic line logged when opening the keypad is ignored. The string is formatted
 * with the invariant culture, so the counter is written the same way under every locale.
 */
using System.Globalization;

namespace Mivarel.Presentation;

public static class FundKeypadDiagLogPresenter
{
    public static string BuildOpenIgnoredLog(int suspendCount, bool splice, bool startup, bool textFocus)
    {
        return string.Create(
            CultureInfo.InvariantCulture,
            $"open ignored suspend={suspendCount} splice={splice} startup={startup} textFocus={textFocus}");
    }
}
