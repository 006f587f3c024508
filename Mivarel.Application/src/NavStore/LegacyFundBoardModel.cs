using Mivarel.Application.Accounts;

namespace Mivarel.Application.NavStore;

/// <summary>
/// Identifies how one legacy board section is currently sourced in <c>HEAD~3</c>.
/// </summary>
public enum LegacyBoardContentMode
{
    /// <summary>
    /// Summary rows stay inline and do not use the async favorite-board refresh lane.
    /// </summary>
    SummaryInline,
    /// <summary>
    /// Favorite-fund async refresh and realtime fields are applied after each refresh.
    /// </summary>
    AsyncFavoriteRefresh,
    /// <summary>
    /// Snapshot rows refresh asynchronously and keep realtime value-side metric semantics.
    /// </summary>
    SnapshotRealtimeValue,
    /// <summary>
    /// Snapshot rows refresh asynchronously but keep historical value-side metric semantics.
    /// </summary>
    SnapshotHistoricalValue,
    /// <summary>
    /// Adjusted-history board rows stay static until the legacy open path loads them.
    /// </summary>
    AdjustedHistoryStatic,
    /// <summary>
    /// The board renders one placeholder row as a temporary empty-state carrier.
    /// </summary>
    PlaceholderBoard,
    /// <summary>
    /// The board stays empty because the gated HEAD~3 modules do not embed it directly.
    /// </summary>
    EmptyBoard,
    Board,
    MoneyBoard,
    NavTurningPoints,
    Nav,
    MoneyNav,
    FavoriteFunds,
    MoneyFavoriteFunds
}

/// <summary>
/// Describes one legacy board section and how its content is sourced.
/// </summary>
/// <param name="Section">The board section.</param>
/// <param name="DisplayName">The section display name.</param>
/// <param name="ContentMode">How the section content is sourced.</param>
/// <param name="Funds">The funds shown in the section.</param>
/// <param name="HintText">The hint text for the section.</param>
public sealed record LegacyBoardSectionState(
    LegacyBoardSection Section,
    string DisplayName,
    LegacyBoardContentMode ContentMode,
    IReadOnlyList<FavoriteFundRecord> Funds,
    string HintText)
{
    /// <summary>
    /// Gets whether the section refreshes its board asynchronously.
    /// </summary>
    public bool UsesAsyncBoardRefresh
        => ContentMode is LegacyBoardContentMode.AsyncFavoriteRefresh
            or LegacyBoardContentMode.SnapshotRealtimeValue
            or LegacyBoardContentMode.SnapshotHistoricalValue
            or LegacyBoardContentMode.AdjustedHistoryStatic
            or LegacyBoardContentMode.PlaceholderBoard
            or LegacyBoardContentMode.EmptyBoard;

    /// <summary>
    /// Gets whether the section uses realtime value-side metrics.
    /// </summary>
    public bool UsesRealtimeValueBoard
        => ContentMode == LegacyBoardContentMode.SnapshotRealtimeValue;

    /// <summary>
    /// Gets whether the section shows the favorite-board header.
    /// </summary>
    public bool UsesFavoriteBoardHeader
        => ContentMode is LegacyBoardContentMode.PlaceholderBoard
            or LegacyBoardContentMode.EmptyBoard;

    /// <summary>
    /// Gets whether the section renders placeholder rows.
    /// </summary>
    public bool UsesPlaceholderRows
        => ContentMode == LegacyBoardContentMode.PlaceholderBoard;
}
