using System;
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 启动链路日志拼装：<c>[boot] app-start-callback enter</c> / <c>[boot] new App() FAILED</c> /
/// <c>[boot] Application.Start FAILED</c>；时间用 O 往返格式，统一 InvariantCulture 格式化。
/// </summary>
public static class ProgramBootStartupLogPresenter
{
    /// <summary>enter 日志行（<c>[{iso}] [boot] app-start-callback enter</c>）。</summary>
    public static string BuildAppStartCallbackEnterLog(DateTimeOffset now)
        => string.Create(CultureInfo.InvariantCulture, $"[{now:O}] [boot] app-start-callback enter");

    /// <summary>new App() 失败日志行（<c>[{iso}] [boot] new App() FAILED: {exception}</c>）。</summary>
    public static string BuildNewAppFailedLog(DateTimeOffset now, System.Exception exception)
        => string.Create(CultureInfo.InvariantCulture, $"[{now:O}] [boot] new App() FAILED: {exception}");

    /// <summary>Application.Start 失败日志行（<c>[{iso}] [boot] Application.Start FAILED: {exception}</c>）。</summary>
    public static string BuildApplicationStartFailedLog(DateTimeOffset now, System.Exception exception)
        => string.Create(CultureInfo.InvariantCulture, $"[{now:O}] [boot] Application.Start FAILED: {exception}");
}
