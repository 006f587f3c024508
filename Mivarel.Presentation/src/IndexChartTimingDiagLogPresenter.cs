/*
 * Formats one invariant-culture log line for a chart async decision, with each argument as a
 * key=value pair; null strings print as empty.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>主图异步决策诊断文案。</summary>
public static class IndexChartTimingDiagLogPresenter
{
    public static string BuildDecideLog(
        string? kind,
        string? decision,
        string? reason,
        string? chartKey,
        long requestGeneration,
        long viewRevision,
        long writeSequence,
        int seriesLength)
        => string.Create(CultureInfo.InvariantCulture, $"decide kind={kind} decision={decision} reason={reason} key={chartKey} reqGen={requestGeneration} viewRev={viewRevision} writeSeq={writeSequence} len={seriesLength}");
}
