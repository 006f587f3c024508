namespace Mivarel.Presentation;

/// <summary>Atomic Measure stage child slot assignment for board spine logs.</summary>
public static class BoardStageChildMsPresenter
{
    /// <summary>
    /// Assigns <paramref name="layoutMs"/> into <paramref name="childMs"/>[i] only when
    /// <paramref name="measureUnitNames"/>[i] matches <paramref name="unitName"/>.
    /// </summary>
    public static bool TryAssignByUnitName(
        string? unitName,
        long layoutMs,
        IReadOnlyList<string> measureUnitNames,
        long[] childMs)
    {
        ArgumentNullException.ThrowIfNull(measureUnitNames);
        ArgumentNullException.ThrowIfNull(childMs);

        // A null or empty unit name never matches, and the array is left unchanged.
        if (string.IsNullOrEmpty(unitName))
        {
            return false;
        }

        // Only the first matching name is used. If its index is beyond childMs, the method returns
        // false rather than trying a later duplicate.
        for (var i = 0; i < measureUnitNames.Count; i++)
        {
            if (!string.Equals(measureUnitNames[i], unitName, StringComparison.Ordinal))
            {
                continue;
            }

            if (i < childMs.Length)
            {
                childMs[i] = layoutMs;
                return true;
            }

            return false;
        }

        return false;
    }
}
