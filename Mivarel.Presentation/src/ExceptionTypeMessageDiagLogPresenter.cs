using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 错误结构：<c>{exceptionType}: {Exception.Message}</c>（InvariantCulture）。
/// </summary>
public static class ExceptionTypeMessageDiagLogPresenter
{
    /// <summary>
    /// 作为单行诊断/失败消息正文之用。
    /// </summary>
    public static string BuildFailLog(string exceptionType, string message)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"{exceptionType}: {message}");
}
