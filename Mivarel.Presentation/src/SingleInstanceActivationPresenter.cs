namespace Mivarel.Presentation;

/// <summary>
/// 二次启动 → 既有主窗口激活：计时与重试预算常量，以及重试是否仍应尝试的判定。
/// </summary>
public static class SingleInstanceActivationPresenter
{
    /// <summary>二次实例等首实例接管 redirect 的等待预算。</summary>
    public static TimeSpan RedirectTimeout { get; } = TimeSpan.FromSeconds(3);

    /// <summary>激活重试间隔。</summary>
    public static TimeSpan ActivateRetryDelay { get; } = TimeSpan.FromMilliseconds(300);

    /// <summary>窗口尚未建出时的激活重试预算。</summary>
    public static int ActivateRetryMaxAttempts { get; } = 10;

    /// <summary>
    /// 激活重试第 <paramref name="attemptIndexZeroBased"/> 次是否仍应尝试激活窗口。
    /// 0 基计数：&lt; <see cref="ActivateRetryMaxAttempts"/> 继续；达上限或为负停止尝试。
    /// </summary>
    public static bool ShouldRetryActivateWhenWindowMissing(int attemptIndexZeroBased)
        => attemptIndexZeroBased >= 0 && attemptIndexZeroBased < ActivateRetryMaxAttempts;
}
