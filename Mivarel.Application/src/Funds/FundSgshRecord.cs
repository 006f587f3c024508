/*
 * Immutable records model a fund's fee table per declare date: each row keeps raw tier and rate
 * text beside optional parsed values.
 */
namespace Mivarel.Application.Funds;

/// <summary>
/// Every parsed field defaults to null, so a row can exist with only its text columns filled.
/// </summary>
public sealed record FundSgshRecord(
	string FeeType,
	string ChargeMode,
	string AmountTier,
	string HoldingTier,
	string RateText,
	string? FeeKind = null,
	double? FeeValue = null,
	double? AmountMin = null,
	double? AmountMax = null,
	bool? AmountMaxInclusive = null,
	int? HoldMinDays = null,
	int? HoldMaxDays = null,
	bool? HoldMaxInclusive = null,
	string? ParseStatus = null);

public sealed record FundSgshTable(
	string FundCode,
	string DeclareDate,
	IReadOnlyList<FundSgshRecord> Items);

public sealed record FundSgshFetchResult(FundSgshTable Table);
