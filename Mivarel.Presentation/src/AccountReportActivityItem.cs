/*
 * Immutable record of one fund activity: code, name, type and timestamp.
 */
using System;

namespace Mivarel.Presentation;

public sealed record AccountReportActivityItem(
    string FundCode,
    string FundName,
    string ActivityType,
    DateTime OccurredAt);
