/*
 * Supplies the text for the unhandled-exception dialog through UiMessages.Get, with a built-in
 * Chinese fallback for each key.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 用户可见的未捕获异常弹窗文案。
/// </summary>
public static class AppUnhandledExceptionCopyPresenter
{
    public static string Title => UiMessages.Get("AppUnhandledExceptionTitle", "程序遇到错误");

    public static string CloseButtonText => UiMessages.Get(
        "AppUnhandledExceptionCloseButtonText", "确定");

    /// <summary>
    /// 诊断引导固定正文。
    /// </summary>
    public static string BodyLead => UiMessages.Get(
        "AppUnhandledExceptionBodyLead",
        "程序捕获到未处理异常，详情已写入本地日志。可继续使用，若反复出现请重启客户端。");

    /// <summary>
    /// 仅附加异常类名（不含命名空间），不含 Message/StackTrace。
    /// </summary>
    public static string FormatBody(System.Exception? exception)
    {
        if (exception is null)
        {
            return BodyLead;
        }

        // GetType().Name gives the short runtime type name, such as InvalidOperationException, so
        // the exception message and stack trace stay out of the dialog. The label before it is a
        // fixed string, unlike BodyLead.
        var typeLine = exception.GetType().Name;
        return BodyLead + "\n\n错误码：" + typeLine;
    }
}
