namespace Mivarel.Presentation;

/// <summary>
/// Display/data tab swap gate for BoardVm packed+materialized public properties.
/// </summary>
public static class BoardTabDisplaySwapPresenter
{
    /// <summary>
    /// True whenever both counts are non-negative, including zero.
    /// </summary>
    public static bool ShouldSwapPackedLists(int sourceCount, int displayCount)
    {
        return sourceCount >= 0 && displayCount >= 0;
    }
}
