/*
 * Names the fixed durations the UI works with, from 220 milliseconds to five minutes, as static
 * read-only properties.
 */
using System;

namespace Mivarel.Presentation;

public static class UiTimingPresenter
{
    /// <summary>
    /// Each property builds its TimeSpan on every read. The name spells the value, with an
    /// underscore for the decimal point, so 0.6 seconds is Seconds0_6.
    /// </summary>
    public static TimeSpan Seconds0_6 => TimeSpan.FromSeconds(0.6);

    public static TimeSpan Seconds1 => TimeSpan.FromSeconds(1);

    public static TimeSpan Seconds2 => TimeSpan.FromSeconds(2);

    public static TimeSpan Seconds3 => TimeSpan.FromSeconds(3);

    public static TimeSpan Seconds5 => TimeSpan.FromSeconds(5);

    public static TimeSpan Seconds10 => TimeSpan.FromSeconds(10);

    public static TimeSpan Seconds15 => TimeSpan.FromSeconds(15);

    public static TimeSpan Seconds30 => TimeSpan.FromSeconds(30);

    public static TimeSpan Seconds45 => TimeSpan.FromSeconds(45);

    public static TimeSpan Seconds60 => TimeSpan.FromSeconds(60);

    public static TimeSpan Minutes2 => TimeSpan.FromMinutes(2);

    public static TimeSpan Minutes5 => TimeSpan.FromMinutes(5);

    public static TimeSpan Milliseconds220 => TimeSpan.FromMilliseconds(220);

    public static TimeSpan Milliseconds300 => TimeSpan.FromMilliseconds(300);

    /// <summary>
    /// VerticalScrollRailSelfCheckPresenter uses this value as its burst interval.
    /// </summary>
    public static TimeSpan Milliseconds400 => TimeSpan.FromMilliseconds(400);

    public static TimeSpan Milliseconds1200 => TimeSpan.FromMilliseconds(1200);
}
