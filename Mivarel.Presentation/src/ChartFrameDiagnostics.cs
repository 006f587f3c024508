using System;
using System.Collections.Generic;

namespace Mivarel.Presentation;

/// <summary>
/// One chart frame sample: total render time broken down into the named plot buckets.
/// </summary>
/// <remarks>
/// <see cref="Timestamp"/> is UTC.
/// <para>
/// <see cref="UnclassifiedMs"/> is the part of <see cref="RenderMs"/> not covered by the named
/// buckets (see <see cref="ChartFrameDiagnostics.ComputeUnclassifiedMs"/>).
/// </para>
/// </remarks>
public readonly record struct ChartFrameDiagnosticSample(
    DateTimeOffset Timestamp,
    string Surface,
    string AssetType,
    string Code,
    string ChartKey,
    string ChartMode,
    long RequestGeneration,
    string VisualState,
    bool CacheHit,
    int SeriesCount,
    int ViewportCount,
    double RenderMs,
    double CandlesMs,
    double AxesMs,
    double SubChartMs,
    double LegendsMs,
    double ReadoutMs,
    double UnclassifiedMs,
    int PoolNewElements,
    int PoolNewBrushes,
    int ChildCount,
    bool FirstPresentableFrame);

/// <summary>
/// Fixed-size rolling ring of recent chart frame samples. Snapshots are oldest first; once
/// <see cref="Capacity"/> samples are held, the oldest is overwritten.
/// </summary>
/// <remarks>
/// <para>
/// Bucket attribution:
/// <c>UnclassifiedMs = RenderMs − (Candles + Axes + SubChart + Legends + Readout)</c>, clamped
/// non-negative.
/// </para>
/// <para>
/// <see cref="TryMarkFirstPresentable"/> returns true once per change of visual state: repeating
/// the last state does not retrigger.
/// </para>
/// </remarks>
public sealed class ChartFrameDiagnostics
{
    /// <summary>Maximum number of retained samples.</summary>
    public const int Capacity = 120;

    private readonly ChartFrameDiagnosticSample[] _ring = new ChartFrameDiagnosticSample[Capacity];

    private int _count;
    private int _write;
    private string _lastVisualState = string.Empty;
    private bool _firstPresentableRecorded;

    /// <summary>Samples currently retained; at most <see cref="Capacity"/>.</summary>
    public int Count => _count;

    /// <summary>
    /// Visual state held by the most recent successful
    /// <see cref="TryMarkFirstPresentable"/>; null until the first mark.
    /// </summary>
    public string? LastFirstPresentableVisualState { get; private set; }

    /// <summary>
    /// <c>max(0, RenderMs − (Candles + Axes + SubChart + Legends + Readout))</c>, with
    /// non-positive or NaN named buckets counted as zero.
    /// </summary>
    public static double ComputeUnclassifiedMs(
        double renderMs,
        double candlesMs,
        double axesMs,
        double subChartMs,
        double legendsMs,
        double readoutMs)
    {
        // NaN fails the comparison and becomes zero, so one bad bucket cannot turn the whole sum
        // into NaN.
        static double Positive(double value) => value > 0d ? value : 0d;

        var named = Positive(candlesMs) + Positive(axesMs) + Positive(subChartMs)
            + Positive(legendsMs) + Positive(readoutMs);
        // Example: render 10, buckets 3+2+1+0+1 = 7, giving 3. Buckets summing above render clamp
        // to 0.
        var unclassified = renderMs - named;
        return unclassified < 0d ? 0d : unclassified;
    }

    /// <summary>Delegates to <see cref="IndexMarketDiagStatsPresenter.PercentilePositive"/>.</summary>
    public static double PercentilePositive(IReadOnlyList<double> samples, double p) =>
        IndexMarketDiagStatsPresenter.PercentilePositive(samples, p);

    /// <summary>
    /// Returns true only when the argument is non-empty and differs from the last argument.
    /// </summary>
    public bool TryMarkFirstPresentable(string visualState)
    {
        var normalized = visualState ?? string.Empty;

        // Ordinal comparison, so states differing only in case or culture count as a change. A
        // null argument compares as empty.
        if (string.Equals(normalized, _lastVisualState, StringComparison.Ordinal))
        {
            return false;
        }

        // The new state is stored before the empty check, so an empty or null call resets it and
        // the next non-empty state marks again.
        _lastVisualState = normalized;
        _firstPresentableRecorded = false;

        // An empty state records the change but never counts as presentable.
        if (string.IsNullOrEmpty(normalized))
        {
            return false;
        }

        if (_firstPresentableRecorded)
        {
            return false;
        }

        _firstPresentableRecorded = true;
        // Only updated on a successful mark, so it keeps the last non-empty state across empty
        // calls.
        LastFirstPresentableVisualState = normalized;
        return true;
    }

    /// <summary>Append one sample, evicting the oldest once the ring is full.</summary>
    public void Record(in ChartFrameDiagnosticSample sample)
    {
        _ring[_write] = sample;
        // Wraps back to slot 0 after slot 119, so the newest sample overwrites the oldest once 120
        // are held.
        _write = (_write + 1) % Capacity;
        // Count stops at Capacity and stays there; _write alone tracks where eviction happens.
        if (_count < Capacity)
        {
            _count++;
        }
    }

    /// <summary>Chronological snapshot (oldest first), freshly allocated.</summary>
    public IReadOnlyList<ChartFrameDiagnosticSample> Snapshot()
    {
        if (_count == 0)
        {
            return Array.Empty<ChartFrameDiagnosticSample>();
        }

        var list = new ChartFrameDiagnosticSample[_count];
        // Once the ring is full, the next write slot holds the oldest sample; before that, samples
        // start at slot 0.
        var start = _count < Capacity ? 0 : _write; // oldest = next write slot once full
        for (int i = 0; i < _count; i++)
        {
            list[i] = _ring[(start + i) % Capacity];
        }
        return list;
    }

    /// <summary>
    /// Percentile of retained <see cref="ChartFrameDiagnosticSample.RenderMs"/> values, computed by
    /// <see cref="IndexMarketDiagStatsPresenter.PercentilePositive"/>.
    /// </summary>
    public double PercentileRenderMs(double p)
    {
        // With no samples, 0 is returned without calling the percentile helper.
        if (_count == 0)
        {
            return 0d;
        }

        // Copied oldest first, in the same order as Snapshot.
        var renders = new double[_count];
        var start = _count < Capacity ? 0 : _write;
        for (int i = 0; i < _count; i++)
        {
            renders[i] = _ring[(start + i) % Capacity].RenderMs;
        }

        return PercentilePositive(renders, p);
    }
}
