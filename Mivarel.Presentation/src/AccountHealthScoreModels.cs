/*
 * Plain records carry account risk and data-quality measures into a health score, and carry the
 * result back as an integer value, a grade and the itemized deductions behind it.
 */
using System.Collections.Generic;
using Mivarel.Domain;

namespace Mivarel.Presentation;

public sealed record AccountHealthScoreInput(
    decimal? MaxDrawdownPct,
    decimal? AnnualizedVolatilityPct,
    decimal? Top1PctOfWealth,
    decimal? Hhi,
    decimal? ProfileDriftPct,
    int AlertCount,
    int WarnCount,
    int DataGapCount,
    bool HasStats);

/// <summary>
/// Points is a decimal, while the final score Value is an int.
/// </summary>
public sealed record HealthScoreDeduction(
    string Code,
    string Label,
    decimal Points,
    string Detail);

public sealed record AccountHealthScore(
    int Value,
    AccountHealthGrade Grade,
    IReadOnlyList<HealthScoreDeduction> Deductions);
