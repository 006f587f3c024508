/*
 * Turns remove, clear and add/remove-current-fund requests into FavoriteListMutationPlan values.
 * ResolveRestoreTarget maps the money flag to the money list or the default favorite list.
 * FavoriteSyncStatusTextHelper supplies the mid status text, and ShouldMutate tells the caller
 * whether to act.
 */
namespace Mivarel.Presentation;

/// <summary>移除/清理自选基金合同。</summary>
public static class FavoriteListMutationPresenter
{
    public static FavoriteListMutationPlan BuildRemovePlan(string? fundCode, bool isMoneyFavoriteList)
    {
        var target = ResolveRestoreTarget(isMoneyFavoriteList);
        // With no selected code, the plan does not mutate, carries no FundCode, and reports the
        // no-selection status for that list.
        if (string.IsNullOrWhiteSpace(fundCode))
        {
            return new FavoriteListMutationPlan(
                ShouldMutate: false,
                RestoreTarget: target,
                MidStatus: FavoriteSyncStatusTextHelper.BuildListNoSelectionMidStatus(isMoneyFavoriteList));
        }

        return new FavoriteListMutationPlan(
            ShouldMutate: true,
            RestoreTarget: target,
            MidStatus: FavoriteSyncStatusTextHelper.BuildListRemovedMidStatus(isMoneyFavoriteList, fundCode),
            FundCode: fundCode);
    }

    public static FavoriteListMutationPlan BuildClearPlan(bool isMoneyFavoriteList)
    {
        return new FavoriteListMutationPlan(
            ShouldMutate: true,
            RestoreTarget: ResolveRestoreTarget(isMoneyFavoriteList),
            MidStatus: FavoriteSyncStatusTextHelper.BuildListClearedMidStatus(isMoneyFavoriteList));
    }

    /// <summary>
    /// Adding or removing the current fund always restores to the default favorite list, never the
    /// money list, whatever the fund's type.
    /// </summary>
    public static FavoriteListMutationPlan BuildCurrentFundPlan(bool isAdd, string fundCode)
    {
        return new FavoriteListMutationPlan(
            ShouldMutate: true,
            RestoreTarget: ResolveRestoreTarget(false),
            MidStatus: isAdd
                ? FavoriteSyncStatusTextHelper.BuildFavoriteListAddedMidStatus(fundCode)
                : FavoriteSyncStatusTextHelper.BuildFavoriteListRemovedMidStatus(fundCode),
            FundCode: fundCode);
    }

    public static AccountShortcutTarget ResolveRestoreTarget(bool isMoneyFavoriteList) =>
        isMoneyFavoriteList ? AccountShortcutTarget.MoneyFavoriteFunds : AccountShortcutTarget.FavoriteFunds;
}
