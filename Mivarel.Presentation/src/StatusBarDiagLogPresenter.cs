namespace Mivarel.Presentation;

/// <summary>
/// <c>MivarelStatusBarPanel</c> 内主线程 Stopwatch 试探 + 同步路径超慢判定的日志行纯组合。
/// <para>
/// UI 侧保留 <c>Stopwatch.GetTimestamp()</c> 前后取值与 <c>StopwatchElapsedPresenter.ToMilliseconds(...)</c>
/// 取回 long ms；本类只负责字符串拼装，数值按 InvariantCulture 格式化。
/// </para>
/// </summary>
public static class StatusBarDiagLogPresenter
{
    /// <summary>构造基线采样行；等价于 <c>$"sync-probe netMs={netMs} projMs={projMs} entries={entries} netCacheHit={netCacheHit} netProbe={netProbe} netProbeFail={netProbeFail} netStale={netStale}"</c>。</summary>
    public static string BuildSyncProbeLog(
        long netMs,
        long projMs,
        int entries,
        long netCacheHit,
        long netProbe,
        long netProbeFail,
        bool netStale)
        => FormattableString.Invariant(
            $"sync-probe netMs={netMs} projMs={projMs} entries={entries} netCacheHit={netCacheHit} netProbe={netProbe} netProbeFail={netProbeFail} netStale={netStale}");

    /// <summary>构造超慢采样行；等价于 <c>$"sync-probe-slow netMs={netMs} projMs={projMs} entries={entries} thresholdMs={thresholdMs} netCacheHit={netCacheHit} netProbe={netProbe} netProbeFail={netProbeFail} netStale={netStale}"</c>。</summary>
    public static string BuildSyncProbeSlowLog(
        long netMs,
        long projMs,
        int entries,
        long thresholdMs,
        long netCacheHit,
        long netProbe,
        long netProbeFail,
        bool netStale)
        => FormattableString.Invariant(
            $"sync-probe-slow netMs={netMs} projMs={projMs} entries={entries} thresholdMs={thresholdMs} netCacheHit={netCacheHit} netProbe={netProbe} netProbeFail={netProbeFail} netStale={netStale}");

    /// <summary>构造 bg 探测软失败行；等价于 <c>$"net-probe-bg soft-fail {exceptionType}: {message}"</c>。null 参数按空串输出。</summary>
    public static string BuildNetProbeBgSoftFailLog(string? exceptionType, string? message)
        => FormattableString.Invariant($"net-probe-bg soft-fail {exceptionType}: {message}");

    /// <summary>构造 bg 探测成功帧行；等价于 <c>$"net-probe-bg ms={bgMs} online={online} netCacheHit={netCacheHit} netProbe={netProbe} netProbeFail={netProbeFail}"</c>。</summary>
    public static string BuildNetProbeBgLog(
        long bgMs,
        bool online,
        long netCacheHit,
        long netProbe,
        long netProbeFail)
        => FormattableString.Invariant(
            $"net-probe-bg ms={bgMs} online={online} netCacheHit={netCacheHit} netProbe={netProbe} netProbeFail={netProbeFail}");
}
