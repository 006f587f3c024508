/*
 * Immutable records for startup progress: the status and detail of each step, an overall snapshot
 * with progress and failure reason, and items for a journey view.
 */
using System.Collections.Generic;

namespace Mivarel.Presentation;

public sealed record StartupProgressStep(
    StartupStepKey Key,
    string Title,
    StartupStepStatus Status,
    string Detail);

public sealed record StartupProgressSnapshot(
    IReadOnlyList<StartupProgressStep> Steps,
    double Progress,
    bool IsFoundationReady,
    string? FailureReason);

public sealed record StartupJourneyNodeItem(
    string ShortTitle,
    string FullTitle,
    StartupStepStatus Status,
    bool IsLast);
