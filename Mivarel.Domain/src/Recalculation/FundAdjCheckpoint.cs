/*
 * Immutable value holding one fund's adjusted NAV as of a checkpoint date, with its calculation
 * revision.
 */
namespace Mivarel.Domain.Recalculation;

public sealed record FundAdjCheckpoint(
    string FundCode,
    DateOnly CheckpointDate,
    double AdjNav,
    int CalcRevision,
    DateTimeOffset UpdatedAt);
