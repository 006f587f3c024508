/*
 * Bundles the board's filter choices into one record; tracked index and sector theme default to
 * null.
 */
namespace Mivarel.Presentation;

public sealed record LegacyBoardFilter(
    LegacyBoardRangeFilter Range,
    string InvestType,
    LegacyBoardFavoriteFilter Favorite,
    int? StrategyTypeId,
    string PrivateStrategyLabel,
    string CompanyUid,
    string TrackedIndexId = null,
    string SectorThemeId = null);
