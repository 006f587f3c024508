namespace Mivarel.Presentation;

/// <summary>
/// "同管理人 NAV 同期" 诊断日志格式化。
///
/// 3 个日志键：
/// - skip reason=no-token code=XXX
/// - fetch code=XXX ok=True/False count=N
/// - fetch code=XXX error=ExceptionType:Message
/// </summary>
public static class SameManagerDiagLogPresenter
{
    /// <summary>
    /// 无 token → skip。
    /// </summary>
    public static string BuildSkipNoTokenLog(string fundCode)
        => string.Create(System.Globalization.CultureInfo.InvariantCulture, $"skip reason=no-token code={fundCode}");

    /// <summary>
    /// 拉取完成（ok + item count）。
    /// </summary>
    public static string BuildFetchOkLog(string fundCode, bool ok, int count)
        => string.Create(System.Globalization.CultureInfo.InvariantCulture, $"fetch code={fundCode} ok={ok} count={count}");

    /// <summary>
    /// 拉取异常。
    /// </summary>
    public static string BuildFetchErrorLog(string fundCode, string exceptionType, string message)
        => string.Create(System.Globalization.CultureInfo.InvariantCulture, $"fetch code={fundCode} error={exceptionType}:{message}");
}
