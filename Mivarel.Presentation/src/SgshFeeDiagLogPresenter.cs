namespace Mivarel.Presentation;

/// <summary>
/// 「申购 / 赎回费率」拉取诊断日志格式化。本类方法是纯函数（无内部 catch）。
///
/// 日志键：
/// - skip reason=no-token code=XXXXXX
/// - fetch code=XXXXXX guest=True/False ok=True/False items=N declaredate=D
/// - fetch code=XXXXXX canceled
/// - fetch code=XXXXXX error=ExType:Message
/// - skip detail reason=no-token code=XXXXXX
/// - fetch detail code=XXXXXX guest=True/False ok=True/False items=N declaredate=D
/// - fetch detail code=XXXXXX guest=True/False error=ExType:Message
/// - resolve code=XXXXXX miss=null => default
/// - resolve code=XXXXXX rate=R mode=M timing=T subscribe=True/False amount=A
/// </summary>
public static class SgshFeeDiagLogPresenter
{
    /// <summary>
    /// 无 token → skip。
    /// </summary>
    public static string BuildSkipNoTokenLog(string code)
        => string.Create(System.Globalization.CultureInfo.InvariantCulture, $"skip reason=no-token code={code}");

    /// <summary>
    /// 拉取完成（guest + ok + items + declareDate）。
    /// </summary>
    public static string BuildFetchLog(string code, bool guest, bool ok, int items, string declareDate)
        => string.Create(System.Globalization.CultureInfo.InvariantCulture, $"fetch code={code} guest={guest} ok={ok} items={items} declaredate={declareDate}");

    /// <summary>
    /// 取消拉取。
    /// </summary>
    public static string BuildFetchCanceledLog(string code)
        => string.Create(System.Globalization.CultureInfo.InvariantCulture, $"fetch code={code} canceled");

    /// <summary>
    /// 拉取异常（ExType:Message）。
    /// </summary>
    public static string BuildFetchErrorLog(string code, string exceptionType, string message)
        => string.Create(System.Globalization.CultureInfo.InvariantCulture, $"fetch code={code} error={exceptionType}:{message}");

    /// <summary>
    /// 详情路径无 token → skip。
    /// </summary>
    public static string BuildSkipDetailNoTokenLog(string code)
        => string.Create(System.Globalization.CultureInfo.InvariantCulture, $"skip detail reason=no-token code={code}");

    /// <summary>
    /// 详情路径拉取完成（guest + ok + items + declareDate）。
    /// </summary>
    public static string BuildFetchDetailLog(string code, bool guest, bool ok, int items, string declareDate)
        => string.Create(System.Globalization.CultureInfo.InvariantCulture, $"fetch detail code={code} guest={guest} ok={ok} items={items} declaredate={declareDate}");

    /// <summary>
    /// 详情路径拉取异常。
    /// </summary>
    public static string BuildFetchDetailErrorLog(string code, bool guest, string exceptionType, string message)
        => string.Create(System.Globalization.CultureInfo.InvariantCulture, $"fetch detail code={code} guest={guest} error={exceptionType}:{message}");

    /// <summary>
    /// 费率解析未命中 → 默认费率。
    /// </summary>
    public static string BuildResolveMissDefaultLog(string code)
        => string.Create(System.Globalization.CultureInfo.InvariantCulture, $"resolve code={code} miss=null => default");

    /// <summary>
    /// 解析出费率后（rate/mode/timing/subscribe/amount）。
    /// </summary>
    public static string BuildResolveLog(string code, double rate, string mode, string timing, bool subscribe, double amount)
        => string.Create(System.Globalization.CultureInfo.InvariantCulture, $"resolve code={code} rate={rate} mode={mode} timing={timing} subscribe={subscribe} amount={amount}");
}
