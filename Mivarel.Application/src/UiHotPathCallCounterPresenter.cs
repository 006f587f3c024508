/*
 * Counts three hot UI call paths in process-wide counters and formats log lines about them.
 * Callers increment a counter through the Note methods and test the returned count with
 * ShouldEmitMilestone. They then build text with BuildMilestoneLog, or pass Snapshot values to
 * BuildSnapshotLog.
 */
using System.Globalization;
using System.Threading;

namespace Mivarel.Application;

/// <summary>
/// 主界面重绘调用链次数统计。
/// 命中时累加调用计数，按对数节奏（1, 2, 4, 8...）拼接日志文本，便于人工判断"是否频繁调用"。
/// 本类仅给出计数快照与测试用文本拼接。
/// </summary>
public static class UiHotPathCallCounterPresenter
{
    private static long _redrawNow;
    private static long _buildLatest;
    private static long _showCrosshairTip;

    /// <summary>
    /// Returns the value after the increment, so the first call yields 1, which is itself a
    /// milestone.
    /// </summary>
    public static long NoteRedrawNow() => Interlocked.Increment(ref _redrawNow);

    public static long NoteBuildLatest() => Interlocked.Increment(ref _buildLatest);

    public static long NoteShowCrosshairTip() => Interlocked.Increment(ref _showCrosshairTip);

    /// <summary>
    /// Each counter is read atomically on its own, so the three values need not come from one
    /// instant.
    /// </summary>
    public static (long RedrawNow, long BuildLatest, long ShowCrosshairTip) Snapshot() =>
        (Interlocked.Read(ref _redrawNow),
            Interlocked.Read(ref _buildLatest),
            Interlocked.Read(ref _showCrosshairTip));

    /// <summary>是否落在对数节奏的"里程碑"上（1, 2, 4, 8, 16...）。</summary>
    public static bool ShouldEmitMilestone(long count)
    {
        // A power of two has exactly one set bit, and count & (count - 1) clears it. For example,
        // 8 & 7 is 0, while 6 & 5 is 4.
        return count > 0 && (count & (count - 1)) == 0;
    }

    public static string BuildSnapshotLog(
        string isoNow,
        long redrawNow,
        long buildLatest,
        long showCrosshairTip)
    {
        var inv = CultureInfo.InvariantCulture;
        return string.Create(inv, $"[{isoNow}] hotpath-calls redrawNow={redrawNow} buildLatest={buildLatest} showCrosshairTip={showCrosshairTip}");
    }

    public static string BuildMilestoneLog(string isoNow, string name, long count)
    {
        var inv = CultureInfo.InvariantCulture;
        return string.Create(inv, $"[{isoNow}] hotpath-calls milestone name={name} count={count}");
    }

    /// <summary>仅供单元测试使用。</summary>
    public static void ResetForTests()
    {
        _ = Interlocked.Exchange(ref _redrawNow, 0);
        _ = Interlocked.Exchange(ref _buildLatest, 0);
        _ = Interlocked.Exchange(ref _showCrosshairTip, 0);
    }
}
