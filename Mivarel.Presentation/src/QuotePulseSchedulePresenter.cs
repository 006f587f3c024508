/*
 * Pure timing rules for quote pulses, working on millisecond tick counts. ResolveDueTick sets when
 * a pulse ends, IsDue checks it, and ResolveNextInterval sizes the next timer wait.
 */
namespace Mivarel.Presentation;

/// <summary>行情闪烁调度纯规则（可单测）。</summary>
public static class QuotePulseSchedulePresenter
{
    public const double PulseOpacity = 0.82;
    public const double NormalOpacity = 1.0;

    public static TimeSpan PulseDuration => UiTimingPresenter.Milliseconds400;

    public static long ResolveDueTick(long nowTickMs, TimeSpan duration)
        => nowTickMs + (long)Math.Max(1, duration.TotalMilliseconds);

    public static bool IsDue(long nowTickMs, long dueTickMs) => nowTickMs >= dueTickMs;

    public static TimeSpan ResolveNextInterval(long nowTickMs, long earliestDueTickMs)
    {
        var delta = earliestDueTickMs - nowTickMs;
        // An overdue or near-due pulse (delta 5, or −30) still waits 16 ms, so the timer never
        // spins on a zero wait.
        if (delta <= 16)
            return TimeSpan.FromMilliseconds(16);
        var cap = (long)PulseDuration.TotalMilliseconds;
        // A far-off due tick is capped at one PulseDuration, so the wait never exceeds that
        // length.
        if (delta > cap)
            return TimeSpan.FromMilliseconds(cap);
        return TimeSpan.FromMilliseconds(delta);
    }
}
