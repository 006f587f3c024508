namespace Mivarel.Application.NavStore;

/// <summary>
/// Private requires a logged-in user.
/// </summary>
public enum FundReportSnapshot2Universe
{
    Public,
    Collective,
    Private,
}

/// <summary>
/// Corrupted is separate from Unavailable, so data that exists but is damaged can be told apart
/// from data that is absent.
/// </summary>
public enum NavStoreAvailabilityKind
{
    Unavailable,
    Ready,
    Corrupted,
}

public enum LegacyBoardSection
{
    LatestNav,
    MoneyNav,
    RealtimeValue,
    HistoryNav,
    MoneyHistory,
    FavoriteFunds,
    MoneyFavoriteFunds,
}

/// <summary>
/// Each mode after PlaceholderBoard matches one LegacyBoardSection, shown from a snapshot.
/// </summary>
public enum LegacyBoardContentMode
{
    PlaceholderBoard,
    SnapshotLatestNav,
    SnapshotMoneyLatestNav,
    SnapshotHistoryNav,
    SnapshotMoneyHistory,
    SnapshotFavoriteFunds,
    SnapshotMoneyFavoriteFunds,
    SnapshotRealtimeValue,
}
