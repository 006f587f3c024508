namespace Mivarel.Presentation;

/// <summary>
/// 启动期落盘日志行：Ctor / 启动阶段 / 异常行（纯字符串）。
/// </summary>
public static class AppStartupLogPresenter
{
    /// <summary>
    /// 构造函数起点：InitializeComponent 之前。
    /// </summary>
    public static string BuildCtorBeforeXamlLog(DateTimeOffset now, bool diagEnabled, string logDir)
    {
        // The round-trip O format keeps the offset and sub-second precision.
        return $"[{now:O}] [App] ctor-before-xaml diag={diagEnabled} logDir={logDir}";
    }

    /// <summary>
    /// 构造函数诊断行。
    /// </summary>
    public static string BuildCtorLog(DateTimeOffset now, bool diagEnabled, string logDir)
    {
        return $"[{now:O}] [App] ctor diag={diagEnabled} logDir={logDir}";
    }

    /// <summary>
    /// 未处理 XAML 异常提示因缺少 XamlRoot 被跳过。
    /// </summary>
    public static string BuildXamlUnhandledPromptSkippedNoXamlRootLog(DateTimeOffset now)
    {
        return $"[{now:O}] [XamlUnhandledException.Prompt] skipped: no XamlRoot";
    }

    /// <summary>
    /// AppDomain 未处理异常对象（非 Exception 类型时）。
    /// </summary>
    public static string BuildAppDomainUnhandledNonExceptionLog(DateTimeOffset now, object exceptionObject)
    {
        // Invariant culture keeps the formatting of the object and timestamp independent of the
        // user's locale.
        return string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"[{now:O}] [AppDomainUnhandledException] {exceptionObject}");
    }

    /// <summary>
    /// 启动跟踪行。
    /// </summary>
    public static string BuildStartupTraceLog(DateTimeOffset now, string message)
    {
        return $"[{now:O}] [StartupTrace] {message}";
    }

    /// <summary>
    /// 启动各阶段异常行。
    /// </summary>
    public static string BuildStageExceptionLog(DateTimeOffset now, string stage, Exception exception)
    {
        // The exception's ToString includes type, message and stack trace, so the line may span
        // many lines.
        return $"[{now:O}] [{stage}] {exception}";
    }
}
