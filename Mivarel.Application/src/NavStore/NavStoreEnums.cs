/*
 * Defines enums for the fund report snapshot universe, NAV store availability and board sections.
 */
namespace Mivarel.Application.NavStore;

public enum FundReportSnapshot2Universe
{
    /// <summary>
    /// Public has value 0, so it is this enum's default and also the default universe in
    /// GetSnapshotAsync.
    /// </summary>
    Public,
    Collective,
    Private,
}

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
    Nav,
    HotMivarel,
    MoneyMivarel,
    NavTurningPoints,
    FundMivarel,
    CollectiveCurrent,
    CollectiveMoney,
    PrivateMoney,
    MoneyFund,
    MoneySupply,
    MoneyFlow,
    HotIndustry,
    HotConcept,
    Mint,
    RecentUpdateNonMoney,
    RecentUpdateMoney,
    // 同值别名（表现层短名 / 路由名）。
    Latest = LatestNav,
    /// <summary>
    /// Predictions, Realtime, GuZhi, Guzhi and Valuation all share the value of RealtimeValue. A
    /// switch cannot have separate case labels for them, and ToString may return any one of these
    /// names.
    /// </summary>
    Predictions = RealtimeValue,
    Confirmed = MoneyHistory,
    Money = MoneyNav,
    Realtime = RealtimeValue,
    GuZhi = RealtimeValue,
    Guzhi = RealtimeValue,
    Valuation = RealtimeValue,
    History = HistoryNav,
    Favorite = FavoriteFunds,
    MoneyFavorite = MoneyFavoriteFunds,
    FavoriteMoney = MoneyFavoriteFunds,
}
