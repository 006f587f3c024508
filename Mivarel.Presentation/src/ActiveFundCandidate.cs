/*
 * Immutable record of one fund candidate: code, name, style, decimal metrics, tenure days and
 * rank, with equality compared by value.
 */
using System.Text.Json.Serialization;

namespace Mivarel.Presentation;

public sealed record ActiveFundCandidate(
    string FundCode,
    string FundName,
    string Style,
    decimal Pct3y,
    decimal Cagr3y,
    decimal MaxDd3y,
    int TenureDays,
    int Rank,
    decimal PctPost);
