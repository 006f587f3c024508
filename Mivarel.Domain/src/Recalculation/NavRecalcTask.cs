/*
 * A fund's NAV recalculation over a date range, tracking status, progress, retries and last error;
 * new tasks default to PENDING.
 */
namespace Mivarel.Domain.Recalculation;

public sealed record NavRecalcTask(
    string FundCode,
    DateOnly RecalcFromDate,
    DateOnly RecalcToDate,
    DateTimeOffset UpdatedAt,
    int TargetRevision = 0,
    string Status = "PENDING",
    DateOnly? ProgressDate = null,
    int RetryCount = 0,
    string? LastError = null);
