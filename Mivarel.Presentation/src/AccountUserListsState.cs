/*
 * Holds one account's preferences and its recent-view and favorite fund lists as replaceable
 * snapshots. The Has flags read the counts of whichever lists are currently assigned, and Clear
 * rebuilds the preferences before emptying both lists.
 */
namespace Mivarel.Presentation;

using Mivarel.Application.Accounts;

/// <summary>
/// 账户上下文：偏好 + 最近/自选列表。
/// </summary>
public sealed class AccountUserListsState
{
    public AccountPreferences Preferences { get; set; } = new();
    public IReadOnlyList<RecentFundViewRecord> RecentFunds { get; set; } = Array.Empty<RecentFundViewRecord>();
    public IReadOnlyList<FavoriteFundRecord> FavoriteFunds { get; set; } = Array.Empty<FavoriteFundRecord>();

    public bool HasRecent => RecentFunds.Count > 0;
    public bool HasFavorites => FavoriteFunds.Count > 0;

    /// <summary>
    /// Leaves Preferences untouched; only Clear below also resets them.
    /// </summary>
    public void ClearLists()
    {
        RecentFunds = Array.Empty<RecentFundViewRecord>();
        FavoriteFunds = Array.Empty<FavoriteFundRecord>();
    }

    public void Clear()
    {
        Preferences = new AccountPreferences();
        ClearLists();
    }
}
