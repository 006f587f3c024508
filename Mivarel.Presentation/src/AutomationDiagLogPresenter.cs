namespace Mivarel.Presentation;

/// <summary>
/// <c>ZENDAVIK_OPEN_FUND</c> 启动自动化的日志行。
/// </summary>
public static class AutomationDiagLogPresenter
{
    /// <summary>
    /// 读环境变量异常时的日志行。
    /// </summary>
    public static string BuildOpenFundEnvReadFailedLog(string exceptionType)
        => $"open-fund env read failed: {exceptionType}";

    /// <summary>
    /// 已调度。
    /// </summary>
    public static string BuildOpenFundScheduledLog(string code)
        => $"open-fund scheduled code={code}";

    /// <summary>
    /// 每次开窗前。
    /// </summary>
    public static string BuildOpenFundInvokedLog(string code)
        => $"open-fund invoked code={code}";

    /// <summary>
    /// 开窗异常。
    /// </summary>
    public static string BuildOpenFundFailedLog(
        string code,
        string exceptionType,
        string message)
        => $"open-fund failed code={code} {exceptionType}: {message}";
}
