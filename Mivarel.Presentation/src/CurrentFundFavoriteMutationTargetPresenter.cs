/*
 * Decides whether a favorite add or remove can proceed for the current fund. Build checks the
 * inputs and returns either a Mutate plan carrying the code and name, or a Blocked plan carrying
 * only a status text.
 */
namespace Mivarel.Presentation;

/// <summary>
/// A plan with ShouldMutate false always has an empty code and name and a non-null MidStatus. A
/// plan with ShouldMutate true has a null MidStatus.
/// </summary>
public sealed record CurrentFundFavoriteMutationTargetPlan(
    bool ShouldMutate,
    string FundCode,
    string FundName,
    string? MidStatus)
{
    public static CurrentFundFavoriteMutationTargetPlan Mutate(string fundCode, string fundName)
    {
        return new CurrentFundFavoriteMutationTargetPlan(true, fundCode, fundName, null);
    }

    public static CurrentFundFavoriteMutationTargetPlan Blocked(string midStatus)
    {
        return new CurrentFundFavoriteMutationTargetPlan(false, string.Empty, string.Empty, midStatus);
    }
}

public static class CurrentFundFavoriteMutationTargetPresenter
{
    /// <summary>
    /// A remove needs only a fund code, while an add also needs a name. For example, isAdd false,
    /// code "000001" and a null name gives a Mutate plan with an empty name. The same input with
    /// isAdd true is blocked with the missing-add status.
    /// </summary>
    public static CurrentFundFavoriteMutationTargetPlan Build(bool isAdd, string? fundCode, string? fundName)
    {
        if (string.IsNullOrWhiteSpace(fundCode) || (isAdd && string.IsNullOrWhiteSpace(fundName)))
        {
            return CurrentFundFavoriteMutationTargetPlan.Blocked(
                isAdd
                    ? FavoriteSyncStatusTextHelper.BuildCurrentFundMissingAddMidStatus()
                    : FavoriteSyncStatusTextHelper.BuildCurrentFundMissingRemoveMidStatus());
        }

        return CurrentFundFavoriteMutationTargetPlan.Mutate(fundCode, fundName ?? string.Empty);
    }
}
