namespace Mivarel.Presentation;

/// <summary>将可空的文件名、日志路径等规范为空串，对应 WinForms/WPF 中常用的 <c>?? string.Empty</c>。</summary>
public static class EnvStringCoalescePresenter
{
    /// <summary>
    /// Null becomes an empty string, and any other value, whitespace included, is returned
    /// unchanged.
    /// </summary>
    public static string OrEmpty(string? value) => value ?? string.Empty;
}
