using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>
/// BoardShell 切换栏 section 点击解析（XAML Button.Tag → <see cref="LegacyBoardSection"/>）。
/// 单测覆盖合法四栏与非法 tag 忽略；Invoke 分发留在 MainWindow.BoardShell.cs。
/// </summary>
public static class BoardShellSectionClick
{
    /// <summary>
    /// Matching is case-sensitive after trimming. A null tag fails. Enum.TryParse also accepts
    /// numeric strings such as "1", including values that are not defined members.
    /// </summary>
    public static bool TryParseSection(string? tag, out LegacyBoardSection section) =>
        Enum.TryParse(tag?.Trim(), ignoreCase: false, out section);
}
