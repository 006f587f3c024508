/*
 * Immutable records for an account's diagnosis history: each snapshot carries nullable risk
 * metrics and alert counts in a metric set, plus a health score, grade and conclusion keys, and a
 * history pairs a schema version with a list of snapshots.
 */
using System.Collections.Generic;

namespace Mivarel.Application.Accounts;

/// <summary>風控核心數字：可量化數字主導，不用 LLM。</summary>
public sealed record AccountDiagnosisMetricSet(
    decimal? MaxDrawdownPct,
    decimal? AnnualizedVolatilityPct,
    decimal? Top1PctOfWealth,
    decimal? Hhi,
    decimal? ProfileDriftPct,
    int AlertCount,
    int WarnCount,
    int DataGapCount);

/// <summary>單輪快照；metric 值與結論鍵不保存敘事文字。</summary>
public sealed record AccountDiagnosisSnapshot(
    string Key,
    string CapturedAtUtc,
    int StatDate,
    string AccountName,
    int HealthScore,
    string HealthGrade,
    AccountDiagnosisMetricSet Metrics,
    IReadOnlyList<string> ConclusionKeys);

/// <summary>loc-&lt;key&gt;.json 的本機 datastore 形狀。</summary>
public sealed record AccountDiagnosisHistory(
    int SchemaVersion,
    IReadOnlyList<AccountDiagnosisSnapshot> Snapshots)
{
    public const int CurrentSchemaVersion = 1;
    /// <summary>
    /// The record does not trim Snapshots itself, so this cap applies only where calling code
    /// enforces it.
    /// </summary>
    public const int MaxSnapshots = 60;
}
