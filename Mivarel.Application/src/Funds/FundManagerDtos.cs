/*
 * Immutable positional records hold fund manager index and change snapshots, paged query
 * parameters with defaults, bootstrap row counts and a manager profile; being records, they
 * compare by value.
 */
using System;
using System.Collections.Generic;

namespace Mivarel.Application.Funds;

public sealed record FundManagerIndexSnapshot(
	string RatingDate,
	string Universe,
	IReadOnlyList<FundManagerIndexRow> Rows,
	DateTimeOffset LoadedAt);

/// <summary>
/// Unlike the index snapshot, it carries no rating date or universe.
/// </summary>
public sealed record FundManagerChangeSnapshot(
	IReadOnlyList<FundManagerChangeRow> Rows,
	DateTimeOffset LoadedAt);

/// <summary>
/// A query built with no arguments asks for the first page of 200 rows.
/// </summary>
public sealed record FundManagerIndexQuery(
	string Universe = "F",
	int Page = 1,
	int PageSize = 200,
	int State = 0);

public sealed record FundManagerChangeQuery(
	int Page = 1,
	int PageSize = 200);

public sealed record FundManagerBootstrapResult(
	int IndexRows,
	string RatingDate);

public sealed record FundManagerChangeBootstrapResult(
	int TotalRows);

/// <summary>Use-case level representation of a fund manager profile, without any upstream API DTO shape.</summary>
public sealed record FundManagerProfile(
	string Name,
	string? TenureStartDateText,
	string TenureStatusText,
	string? GenderText,
	string? EducationText,
	string BiographyText);
