/*
 * Adds the non-blank row codes, trimmed, into the caller's set.
 */
namespace Mivarel.Presentation;

public static class BoardDisplayCodeSetPresenter
{
    public static int AddTrimmedCodes(
        HashSet<string> codes,
        IEnumerable<string> rowCodes)
    {
        ArgumentNullException.ThrowIfNull(codes);
        ArgumentNullException.ThrowIfNull(rowCodes);

        var count = 0;
        foreach (var code in rowCodes)
        {
            if (string.IsNullOrWhiteSpace(code))
                continue;
            codes.Add(code.Trim());
            // The count rises even for codes already in the set, so it counts non-blank inputs,
            // not new entries.
            count++;
        }

        return count;
    }
}
