/*
 * Result of a rating bootstrap run; the universe defaults to "F" when it is omitted.
 */
namespace Mivarel.Application.Funds;

public sealed record FundRatingBootstrapResult(
	int TotalRows,
	string RatingDate,
	string MethodVersion,
	string Universe = "F");
