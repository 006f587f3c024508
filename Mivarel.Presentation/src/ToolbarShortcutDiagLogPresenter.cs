using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// <see cref="ToolbarShortcutDiag"/> 日志行文案（新增）。把行模板从 XAML.cs 抽出来，
/// 入参为 <c>tag</c>/<c>route</c>/<c>key</c> 字符串，输出字符串；<c>InvariantCulture</c> 与原约定一致。
/// 纯函数“字符串格式化”这一步可测，残余 UI 副作用（PostponeExecution / DebugLog.Append）仍在 XAML.cs。
/// </summary>
public static class ToolbarShortcutDiagLogPresenter
{
    /// <summary>
    /// The kind token separates shortcut families within one log stream. Keep these values stable
    /// for anything that filters on them.
    /// </summary>
    public static string BuildFnLog(string key, string route) =>
        string.Create(CultureInfo.InvariantCulture, $"kind=fn key={key} route={route}");

    public static string BuildCtrlDigitLog(string key, string route) =>
        string.Create(CultureInfo.InvariantCulture, $"kind=ctrl-digit key={key} route={route}");

    /// <summary>
    /// The format is identical to the other builders except for the kind token.
    /// </summary>
    public static string BuildCtrlBLog(string key, string route) =>
        string.Create(CultureInfo.InvariantCulture, $"kind=ctrl-b key={key} route={route}");

    /// <summary>Ctrl+F 行不带 route 字段，原码行为保留。</summary>
    public static string BuildCtrlFLog(string key) =>
        string.Create(CultureInfo.InvariantCulture, $"kind=ctrl-f key={key} action=keypad-search");
}
