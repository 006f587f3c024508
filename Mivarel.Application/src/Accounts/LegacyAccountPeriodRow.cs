namespace Mivarel.Application.Accounts;

/// <summary>
/// A period row for the shared legacy account report: a label, the begin
/// date, how the begin date is compared, and an optional end date.
/// </summary>
public sealed record LegacyAccountPeriodRow(
    string Label,
    int BeginDate,
    LegacyAccountPeriodCmp Cmp,
    int EndDate = 0);
