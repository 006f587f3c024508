/*
 * Immutable list filter defaulting to all strategies, empty keyword, no star value, and
 * star-descending order in both sort fields.
 */
namespace Mivarel.Presentation;

public sealed record FundRatingListFilter(
    FundRatingStrategyFilter Strategy = FundRatingStrategyFilter.All,
    int? StrategyTypeId = null,
    string? PrivateStrategyLabel = null,
    int? Star = null,
    string Keyword = "",
    FundRatingSortKey Sort = FundRatingSortKey.StarDesc,
    string? SortColumn = "star",
    string? SortOrder = "desc");
