/*
 * Returns true only for the words local, off or no in any letter case, or for exactly "0". Null,
 * whitespace and any other text return false, including padded text such as " local".
 */
namespace Mivarel.Presentation;

public static class NavLatestLocalOverridePresenter
{
    public static bool IsLocalOnly(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return false;
        }

        return value.Equals("local", StringComparison.OrdinalIgnoreCase)
            || value.Equals("off", StringComparison.OrdinalIgnoreCase)
            || value.Equals("no", StringComparison.OrdinalIgnoreCase)
            || value.Equals("0", StringComparison.Ordinal);
    }
}
