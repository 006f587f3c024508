namespace Mivarel.Presentation;

/// <summary>
/// 单实例激活诊断日志文案。
///
/// 4 个日志键：
/// - ActivateExistingWindow: window still null after N retries
/// - ActivateExistingWindow retry soft-fail ExType: message
/// - RedirectActivationToAsync timed out after Ns; exiting second instance
/// - RedirectActivationToAsync soft-fail ExType: message
/// </summary>
public static class SingleInstanceDiagLogPresenter
{
    /// <summary>
    /// 重试预算耗尽（窗口一直没建出来）。<paramref name="retryMaxAttempts"/> 由
    /// <see cref="SingleInstanceActivationPresenter.ActivateRetryMaxAttempts"/> 提供。
    /// </summary>
    public static string BuildActivateWindowStillNullLog(int retryMaxAttempts)
        => string.Create(System.Globalization.CultureInfo.InvariantCulture, $"ActivateExistingWindow: window still null after {retryMaxAttempts} retries");

    /// <summary>
    /// 激活重试中捕获的异常（异常类型名 + message）。
    /// </summary>
    public static string BuildActivateRetrySoftFailLog(string exceptionType, string message)
        => string.Create(System.Globalization.CultureInfo.InvariantCulture, $"ActivateExistingWindow retry soft-fail {exceptionType}: {message}");

    /// <summary>
    /// RedirectActivationToAsync 超时。时长格式：0 位小数；<paramref name="timeoutSeconds"/> 由
    /// <see cref="SingleInstanceActivationPresenter.RedirectTimeout"/> 按秒换算后提供。
    /// </summary>
    public static string BuildRedirectTimedOutLog(double timeoutSeconds)
        => string.Create(System.Globalization.CultureInfo.InvariantCulture, $"RedirectActivationToAsync timed out after {timeoutSeconds:0}s; exiting second instance");

    /// <summary>
    /// RedirectActivationToAsync 其它软失败（异常类型名 + message）。
    /// </summary>
    public static string BuildRedirectSoftFailLog(string exceptionType, string message)
        => string.Create(System.Globalization.CultureInfo.InvariantCulture, $"RedirectActivationToAsync soft-fail {exceptionType}: {message}");
}
