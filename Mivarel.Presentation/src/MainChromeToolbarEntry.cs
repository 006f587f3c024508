using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// One entry in the toolbar button strip: an icon-bearing button or a separator.
/// 主窗工具栏（净值/场内/…）按钮条：带图标的按钮或分隔线。
/// </summary>
public sealed record MainChromeToolbarEntry(
    string Text,
    int? IconIndex,
    bool IsSeparator)
{
    /// <summary>Builds a regular toolbar button entry with one icon-bearing label.</summary>
    /// <param name="text">Localized button label.</param>
    /// <param name="iconIndex">Stable toolbar icon slot index.</param>
    /// <returns>A non-separator toolbar entry.</returns>
    public static MainChromeToolbarEntry Item(
        string text,
        int iconIndex) =>
        new(text, iconIndex, IsSeparator: false);

    /// <summary>Builds a toolbar separator spacer between button groups.</summary>
    /// <returns>A separator toolbar entry without text or icon.</returns>
    public static MainChromeToolbarEntry Separator() =>
        new(string.Empty, IconIndex: null, IsSeparator: true);
}
