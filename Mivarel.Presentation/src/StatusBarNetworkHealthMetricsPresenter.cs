namespace Mivarel.Presentation;

/// <summary>
/// 网络健康 bare 数字组件：秒数换算（<see cref="ResolveSecondsUntilRetry"/>）+ backoff index 上界 clamp。
/// <para>
/// 秒数 <c>Ceiling(remaining)</c>：0.5s 剩时仍显示 <c>1</c> 避免"重连 0s"瞬间；负值归 0。
/// <c>ResolveBackoffIndex</c> 对 index 做上界 clamp，防 index 溢出。
/// </para>
/// </summary>
public static class StatusBarNetworkHealthMetricsPresenter
{
    public static int ResolveSecondsUntilRetry(DateTimeOffset nextRetryAt, DateTimeOffset utcNow)
    {
        // The remaining time is rounded up, so 0.2 s shows as 1. A retry time already in the past
        // gives a negative value, which is clamped to 0.
        var remaining = (int)Math.Ceiling((nextRetryAt - utcNow).TotalSeconds);
        return remaining >= 0 ? remaining : 0;
    }

    public static int ResolveBackoffIndex(int backoffIndex, int backoffLength)
    {
        if (backoffLength <= 0) return 0;
        // A high index is held at the last slot, e.g. index 7 with length 5 gives 4. A negative
        // index is passed through unchanged.
        return backoffIndex >= backoffLength - 1 ? backoffLength - 1 : backoffIndex;
    }
}
