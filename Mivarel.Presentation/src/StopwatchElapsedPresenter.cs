namespace Mivarel.Presentation;

/// <summary>
/// Stopwatch 起点时间戳 → 经过毫秒数。
/// <para>
/// 算式 <c>(long)((GetTimestamp() - startTimestamp) * 1000.0 / frequency)</c>；
/// 正值时强转 long（截断），非正值归 0。
/// </para>
/// </summary>
public static class StopwatchElapsedPresenter
{
    /// <summary>由 <c>Stopwatch.GetTimestamp()</c> 中 <c>startTimestamp</c> → 当前的差（tick）折算成毫秒（ms）。</summary>
    public static long ToMilliseconds(long startTimestamp)
    {
        var dt = System.Diagnostics.Stopwatch.GetTimestamp() - startTimestamp;
        // Converting through double keeps sub-tick precision, and the cast then truncates toward
        // zero: 1.9 ms becomes 1. A zero or negative difference gives 0.
        return dt > 0 ? (long)(dt * 1000.0d / System.Diagnostics.Stopwatch.Frequency) : 0;
    }
}
